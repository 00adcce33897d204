/*
 * Applies debuff debufId to the hero on every update while the hero is within maxDistance. After a
 * countdown the object shrinks and is then destroyed.
 */
using UnityEngine;
using Assets.scripts.ievent;
using Assets.scripts.@global;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
	public class WuMediator : GameBaseMediator
	{
		
		public int debufId = 10;
		
		/// <summary>
		/// Counted in gameUpdate calls: 3 * 60 = 180.
		/// </summary>
		public int removeTime = 3 * 60;
		
		public float maxDistance = 1f;

		public void Start ()
		{
		}
		
		public void OnDestroy ()
		{
		}
		
		protected override void gameUpdate ()
		{
			removeTime --;

			Vector3 wuPos = transform.position;

			Vector3 heroPos = GamePorxy.getInstance().myHero.transform.position;

			if((wuPos - heroPos).magnitude <= maxDistance){

				GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().debufMediator.skillDeBuf(debufId);
			}

			// After 180 calls the value goes negative; calls at -1 through -10 each take 0.1 off
			// the scale, a total of 1.0, and the object is destroyed on the call that reaches -10.
			if(removeTime < 0){

				transform.localScale -= new Vector3(0.1f,0.1f,0.1f);
			}

			if(removeTime <= -10){

				Destroy(gameObject);
			}
		}
	}
}
