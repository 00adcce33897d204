/*
 * Integer codes for character states, from IDLE at 0 to ATTACK4 at 11, each distinct so a state
 * can be compared by name.
 */
using UnityEngine;

namespace Assets.scripts.@global
{
	//游戏中的状态
	public class GlobalType
	{
		public const int IDLE = 0;
	public const int MOVE = 1;
	public const int XIAZHUI = 2;
	public const int ATTACK = 3;
	public const int DODGE = 4;
	public const int XLMOVE = 5;
	public const int HURT = 6;
	public const int DEAD = 7;
	public const int JUMP = 8;
	public const int ATTACK2 = 9;
	public const int ATTACK3 = 10;
	public const int ATTACK4 = 11;
	
	}
}
