/*
 * Runs a boss that guards moveStart and engages the hero within 25 units on x. Each gameUpdate
 * calls vigilance() first to set isVigilance, then either fineMove() engages or back() finishes
 * the walk home. fineMove waits out the yingzhi countdown, then walks toward the hero, or, within
 * the mediator's attackFW, picks a jump attack or a ground attack. Both attacks run as invoke
 * chains that dispatch control events and spawn dg and skill_13 effects. The jump chain raises
 * attackFW by 2 and lowers it again at its last step.
 */
using System;

using UnityEngine;

using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.@global;

namespace Assets.scripts.control
{
	public class BossAI5Control : BossAIBase
	{
		private int indexTime;
		private int type;
		private int childType;
		private bool isLeft;
		public float moveStart;

		/// <summary>
		/// True while the boss is within 25 units of the hero on x. It picks between fineMove and
		/// back each tick.
		/// </summary>
		private bool isVigilance;
		/// <summary>
		/// Direction of the walk back to moveStart: 1 walks right, 2 walks left, 0 means not
		/// returning.
		/// </summary>
		private int isBack;
		/// <summary>
		/// Tick countdown between attacks. It starts at 0, so the first engaged tick already acts.
		/// </summary>
		private int yingzhi;
		/**
		 *@brief 初始化 
		 */
		public void Start ()
		{
		
		}

		public void OnDestroy ()
		{
		}

		//游戏中的ai实现
		protected override void gameUpdate ()
		{
			if (!this.isRun) 
			{
				return;
			}
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			this.vigilance ();
			if (this.isVigilance) 
			{
				this.fineMove ();
			} 
			else 
			{
				this.back ();
			}
		}

		private void vigilance()
		{
			// The 25-unit band sets only vigilance. How close the boss needs to be to attack comes
			// from attackFW in fineMove.
			if (this.transform.localPosition.x >= GamePorxy.getInstance ().myHero.transform.localPosition.x - 25f 
				&& this.transform.localPosition.x <= GamePorxy.getInstance ().myHero.transform.localPosition.x + 25f) 
			{
				this.isBack = 0;
				this.isVigilance = true;
				return;
			}
			// Only the first tick outside the band starts the walk home. No walk starts when x
			// equals moveStart.
			if (this.isVigilance) 
			{
				this.isVigilance = false;
				if (this.transform.localPosition.x < this.moveStart) 
				{
					this.isBack = 1;
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_RIGHT, this.transform);
				} 
				else if (this.transform.localPosition.x > this.moveStart) 
				{
					this.isBack = 2;
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_LEFT, this.transform);
				}
			}
		}

		private void back()
		{
			// Reaching or passing moveStart on the recorded side stops the walk and clears isBack.
			if (this.isBack == 1 && this.transform.localPosition.x >= this.moveStart) 
			{
				this.isBack = 0;
				Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_RIGHT_OVER, this.transform);
			}
			if (this.isBack == 2 && this.transform.localPosition.x <= this.moveStart) 
			{
				this.isBack = 0;
				Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_LEFT_OVER, this.transform);
			}
		}

		private void fineMove()
		{
			// After 0 is reached, every tick acts until an attack sets the countdown to 150 or
			// 120. Walking ticks never reset it.
			this.yingzhi--;
			if (this.yingzhi > 0) 
			{
				return;
			}
			if (this.transform.localPosition.x < GamePorxy.getInstance ().myHero.transform.localPosition.x) 
			{
				// attackFW is the approach distance. For example, with attackFW 5 and the hero at
				// x 20, a boss at x 14 walks, while one at x 16 attacks.
				if (this.transform.localPosition.x < GamePorxy.getInstance ().myHero.transform.localPosition.x - this.GetComponent<ActionMediator> ().attackFW) 
				{
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_RIGHT, this.transform);
				} 
				else 
				{
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					// Range(0, 100) < 90 covers 0 to 89, so a jump attack is chosen nine times in
					// ten. The other tenth gives a ground attack.
					if (UnityEngine.Random.Range (0, 100) < 90) 
					{
						Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_RIGHT_OVER, this.transform);
						Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_JUMP, this.transform);
						// The jump chain is jumpOver (0.08), then bossAttack (0.3), then
						// playBossDaJidi (0.6). Its 150-tick wait is longer than the 120 after a
						// ground attack.
						this.invoke (new Action<GameObject> (this.jumpOver), 0.08f, null);
						this.yingzhi = 150;
					} 
					else 
					{
						Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_RIGHT_OVER, this.transform);
						Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_ATTACK, this.transform);
						this.invoke (new Action<GameObject> (this.playBossJidi), 0.6f, null);
						this.yingzhi = 120;
					}
				}
			} 
			else if (this.transform.localPosition.x > GamePorxy.getInstance ().myHero.transform.localPosition.x + this.GetComponent<ActionMediator> ().attackFW) 
			{
				this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
				Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_LEFT, this.transform);
			} 
			else 
			{
				this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
				if (UnityEngine.Random.Range (0, 100) < 90) 
				{
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_LEFT_OVER, this.transform);
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_JUMP, this.transform);
					this.invoke (new Action<GameObject> (this.jumpOver), 0.08f, null);
					this.yingzhi = 150;
				} 
				else 
				{
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_LEFT_OVER, this.transform);
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_ATTACK, this.transform);
					this.invoke (new Action<GameObject> (this.playBossJidi), 0.6f, null);
					this.yingzhi = 120;
				}
			}
		}

		private void jumpOver(GameObject obj)
		{
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_JUMP_OVER, this.transform);
			this.invoke (new Action<GameObject> (this.bossAttack), 0.3f, null);
		}
		private void bossAttack(GameObject obj)
		{
			// attackFW is 2 wider only until playBossDaJidi takes it back. fineMove checks during
			// that gap use the wider range.
			this.GetComponent<ActionMediator> ().attackFW += 2f;
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_ATTACK, this.transform);
			this.invoke (new Action<GameObject> (this.playBossDaJidi), 0.6f, null);
		}

		private void playBossDaJidi(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance ().creatObj ("eff/dg", this.transform.parent);
			gameObject.transform.eulerAngles = this.transform.eulerAngles;
			gameObject.transform.localScale = new UnityEngine.Vector3 (3f, 4f, 4f);
			if (this.transform.eulerAngles.y == 0f) 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (1.5f, 0f, 0f);
			} 
			else 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (-1.5f, 0f, 0f);
			}
			GameObject gameObject2 = CreatUI.getInstance ().creatObj ("skill/skill_13", this.transform.parent);
			if (this.transform.eulerAngles.y == 0f) 
			{
				// skill_13 is placed 2 units ahead and 1.3 below the boss with z forced to 0,
				// stretched to 6 on x.
				gameObject2.transform.position = new UnityEngine.Vector3 (this.transform.position.x + 2f, this.transform.position.y - 1.3f, 0f);
			} 
			else 
			{
				gameObject2.transform.position = new UnityEngine.Vector3 (this.transform.position.x - 2f, this.transform.position.y - 1.3f, 0f);
			}
			gameObject2.transform.localScale = new UnityEngine.Vector3 (6f, 2f, 2f);
			gameObject2.transform.eulerAngles = new UnityEngine.Vector3 (-90f, 0f, 0f);
			// This undoes the +2 from bossAttack, so attackFW ends where it started.
			this.GetComponent<ActionMediator> ().attackFW -= 2f;
			// The jump attack sends ZHENGPING with 20, twice the 10 sent by the ground attack.
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.ZHENGPING, 20);
		}
		private void playBossJidi(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance ().creatObj ("skill/skill_13", this.transform.parent);
			if (this.transform.eulerAngles.y == 0f) 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (2f, -2f, 0f);
			} 
			else 
			{
				// Subtracting (2, 2, 0) gives the mirrored offset (-2, -2) for a boss facing left.
				gameObject.transform.position = this.transform.position - new UnityEngine.Vector3 (2f, 2f, 0f);
			}
			gameObject.transform.localScale = new UnityEngine.Vector3 (2f, 2f, 2f);
			gameObject.transform.eulerAngles = new UnityEngine.Vector3 (-90f, 0f, 0f);
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.ZHENGPING, 10);
		}
	}
}
