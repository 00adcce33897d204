/*
 * Runs a boss that waits yingzhi calls, turns to the hero, and then with even odds either charges
 * or jumps. The charge waits in state -1 until cfHandler sets it to 1, and gameUpdate then moves
 * the boss for 60 calls. The jump returns the boss to waiting at once and plays out through
 * jumpOver and jidi, which push the boss down and forward and then create a ground skill effect.
 */
using System;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI8Control : BossAIBase
	{

		private int indexTime = 0;
		private int type = 0;
		private int childType = 0;
		private bool isLeft = false;
		public float moveStart;
		private bool isVigilance;
		private int isBack = 0;
		private int yingzhi;
		private int attackType;
		private int chongfengNum;
		private int skillFoot;
		public void Start()
		{
			yingzhi = 120;
			attackType = 0;
			transform.eulerAngles = new Vector3(0, 180, 0);
		}

		public void OnDestroy()
		{

		}

		protected override void gameUpdate()
		{
			if(!isRun)
			{
				return;
			}
			if (GetComponent<ActionMediator>().isDead)
			{
				return;
			}
			if (attackType == 0)
			{
				yingzhi--;
				if (yingzhi <= 0)
				{
					int a = UnityEngine.Random.Range(0, 100);
					// 0–49 picks the charge and 50–99 the jump.
					if (a >= 0 && a < 50)
					{
						attackType = -1;
						shanZi();
						invoke(cfHandler, 0.5f);
					}
					else
					{
						attackType = 2;
					}
					chongfengNum = 0;
					if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
					{
						transform.eulerAngles = new Vector3(0, 0, 0);
					}
					else
					{
						transform.eulerAngles = new Vector3(0, 180, 0);
					}
				}
			}
			else if (attackType == 1)
			{
				chongfengNum++;
				if (transform.eulerAngles.y == 0)
				{
					// Translate uses the boss's own axes, so right means forward along its facing,
					// at 15 units per second.
					transform.Translate(Vector3.right * 15 * Time.deltaTime);
				}
				else
				{
					transform.Translate(Vector3.right * 15 * Time.deltaTime);
				}
				if (chongfengNum == 60)
				{
					GetComponent<ActionMediator>().animator.SetInteger("type", 0);
					attackType = 0;
					yingzhi = 120;
				}
			}
			else if (attackType == 2)
			{
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, transform);
				attackType = 0;
				// The 180-call wait starts now, while the jump plays out through jumpOver 0.5
				// later.
				yingzhi = 180;
                invoke(jumpOver, 0.5f);
			}
		}

		private void cfHandler(GameObject obj)
		{
			attackType = 1;
			GetComponent<ActionMediator>().animator.SetInteger("type", 1);
		}

		//跳跃播放结束
		private void jumpOver(GameObject obj)
		{
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, transform);
			GetComponent<ActionMediator>().animator.SetInteger("type", 10);
			// Forces of 2000 down and 2000 toward the facing side drive the landing.
			GetComponent<Rigidbody2D>().AddForce(Vector3.down * 2000);
			if (transform.eulerAngles.y == 0)
			{
				GetComponent<Rigidbody2D>().AddForce(Vector3.right * 2000);
			}
			else
			{
				GetComponent<Rigidbody2D>().AddForce(Vector3.left * 2000);
			}
            invoke(jidi, .3f);
		}

		private void jidi(GameObject obj)
		{
			// The body is put to sleep and woken again before the skill_13 effect appears 1 unit
			// below the boss.
			GetComponent<Rigidbody2D>().Sleep();
			GetComponent<Rigidbody2D>().WakeUp();
			GameObject skillobj = CreatUI.getInstance().creatObj("skill/skill_13", transform.parent);
			if (transform.eulerAngles.y == 0)
			{
				skillobj.transform.position = new Vector3(transform.position.x, transform.position.y-1, 0);
			}
			else
			{
				skillobj.transform.position = new Vector3(transform.position.x, transform.position.y-1, 0);
			}
			skillobj.transform.localScale = new Vector3(4, 2, 2);
			skillobj.transform.eulerAngles = new Vector3(-90, 0, 0);
			// Sends ZHENGPING with 20 as its payload.
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
		}
	}
}
