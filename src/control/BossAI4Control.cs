/*
 * Drives a boss through a state machine kept in attackType. In state 0 the yingzhi countdown runs,
 * then a random roll picks a charge, a ranged skill, a teleport strike or a three-hit combo. The
 * charge first sits in state -1 until cfHandler switches to state 1. State 1 then runs a timed
 * run, turn and run again before falling into state 2. States 2, 3 and 4 act once, return to 0 and
 * set the countdown to 180. Their hits are queued through invoke as handlers that each check
 * isDead, because the boss may die before they run. vigilance, back and fineMove form a separate
 * patrol routine that shares yingzhi and isBack.
 */
using System;

using UnityEngine;

using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.@global;

namespace Assets.scripts.control
{
	public class BossAI4Control : BossAIBase
	{
		private int indexTime;
		private int type;
		private int childType;
		private bool isLeft;
		public float moveStart;

		/// <summary>
		/// Set while the boss is within 25 units of the hero on x. Leaving that band triggers a
		/// single walk back toward moveStart.
		/// </summary>
		private bool isVigilance;
		/// <summary>
		/// Direction of the walk back to moveStart: 1 walks right, 2 walks left, 0 means not
		/// returning.
		/// </summary>
		private int isBack;
		/// <summary>
		/// Countdown of gameUpdate ticks before state 0 rolls a new attack. It is 60 at start and
		/// 180 after each attack.
		/// </summary>
		private int yingzhi;

		/// <summary>
		/// Current state: 0 waits, -1 is waiting for cfHandler, 1 charges, and 2, 3 and 4 each run
		/// one attack on their tick.
		/// </summary>
		private int attackType;
		/// <summary>
		/// Tick counter inside state 1, reset to 0 on every roll.
		/// </summary>
		private int chongfengNum = 0;

		private int skillFoot;
		/**
		 *@brief 初始化 
		 */
		public void Start ()
		{
			// The first roll comes 60 ticks after start, shorter than the 180-tick gap after each
			// later attack.
			this.yingzhi = 60;
			this.attackType = 0;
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
			if (this.attackType == 0) 
			{
				this.yingzhi--;
				if (this.yingzhi <= 0) 
				{
					// Range(0, 100) gives 0 to 99, so each of the four outcomes has 25 chances.
					// For example, a roll of 60 picks state 3.
					int num = UnityEngine.Random.Range (0, 100);
					if (num >= 0 && num < 25) 
					{
						// State -1 matches no branch below, so the boss stands still until
						// cfHandler sets state 1 via invoke with 0.5.
						this.attackType = -1;
						this.shanZi ();
						this.invoke (new Action<GameObject> (this.cfHandler), 0.5f, null);
					} 
					else if (num >= 25 && num < 50) 
					{
						this.attackType = 2;
					} 
					else if (num >= 50 && num < 75) 
					{
						this.attackType = 3;
					} 
					else 
					{
						this.attackType = 4;
					}
					this.chongfengNum = 0;
				}
			} 
			else if (this.attackType == 1) 
			{
				this.chongfengNum++;
				// The boss moves on ticks 1–79 and 121–199 and stands still from 80 to 120.
				// Translate defaults to self space, so Vector3.right moves it forward along
				// whatever way it faces, at 15 units per second.
				if (this.chongfengNum < 80 || this.chongfengNum > 120) 
				{
					if (this.transform.eulerAngles.y == 0f) 
					{
						this.transform.Translate (UnityEngine.Vector3.right * 15f * UnityEngine.Time.deltaTime);
					} 
					else 
					{
						this.transform.Translate (UnityEngine.Vector3.right * 15f * UnityEngine.Time.deltaTime);
					}
				}
				// At tick 80 the boss turns around, so the second run from 121 goes back the other
				// way.
				if (this.chongfengNum == 80) 
				{
					if (this.transform.eulerAngles.y == 0f) 
					{
						this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
					} 
					else 
					{
						this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					}
					this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 0);
				}
				if (this.chongfengNum == 120) 
				{
					this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 1);
				}
				// After the return run the charge ends in state 2, so a ranged skill always
				// follows a charge.
				if (this.chongfengNum == 200) 
				{
					this.attackType = 2;
					this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 0);
				}
			} 
			else 
			{
				if (this.attackType == 2) 
				{
					// The boss faces the hero: 0° if the hero is to its right, 180° otherwise.
					if (this.transform.localPosition.x < GamePorxy.getInstance ().myHero.transform.localPosition.x) 
					{
						this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					} 
					else 
					{
						this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
					}
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_SKILL_START, this.transform);
					// The attack comes via invoke with 0.5 and the skill release with 1. The state
					// returns to 0 at once, so the countdown runs while these are pending.
					this.invoke (new Action<GameObject> (this.playBossAttack), 0.5f, null);
					this.invoke (new Action<GameObject> (this.playBossSkill), 1f, null);
					this.attackType = 0;
					this.yingzhi = 180;
				} 
				else if (this.attackType == 3) 
				{
					this.attackType = 0;
					this.yingzhi = 180;
					// A boss_remove effect is left at the old spot before the boss jumps to 10
					// units above the hero.
					GameObject gameObject = CreatUI.getInstance ().creatObj ("eff/boss_remove", this.transform.parent);
					gameObject.transform.eulerAngles = this.transform.eulerAngles;
					gameObject.transform.localScale = new UnityEngine.Vector3 (2f, 2f, 2f);
					gameObject.transform.localPosition = this.transform.localPosition;
					this.transform.localPosition = GamePorxy.getInstance ().myHero.transform.localPosition + new UnityEngine.Vector3 (0f, 10f, 0f);
					this.invoke (new Action<GameObject> (this.leiHandler), 0.5f, null);
				} 
				else if (this.attackType == 4) 
				{
					if (this.transform.localPosition.x < GamePorxy.getInstance ().myHero.transform.localPosition.x) 
					{
						this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					} 
					else 
					{
						this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
					}
					// The three strikes are staggered by the 0.5, 1 and 1.5 arguments to invoke.
					// Each strike queues its own effect 0.3 later.
					this.invoke (new Action<GameObject> (this.attack1Handler), 0.5f, null);
					this.invoke (new Action<GameObject> (this.attack2Handler), 1f, null);
					this.invoke (new Action<GameObject> (this.attack3Handler), 1.5f, null);
					this.attackType = 0;
					this.yingzhi = 180;
				}
			}
		}
		private void cfHandler(GameObject obj)
		{
			this.attackType = 1;
			// Animator type 1 is set here, and state 1 changes it at ticks 80, 120 and 200.
			this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 1);
		}

		private void attack1Handler(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 3);
			CreatUI.getInstance ().creatObj ("sounds/attackSound", this.transform);
			this.invoke (new Action<GameObject> (this.attack1EffHandler), 0.3f, null);
		}
		private void attack2Handler(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 10);
			CreatUI.getInstance ().creatObj ("sounds/attackSound", this.transform);
			this.invoke (new Action<GameObject> (this.attack2EffHandler), 0.3f, null);
		}
		private void attack3Handler(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 11);
			CreatUI.getInstance ().creatObj ("sounds/attackSound", this.transform);
			this.invoke (new Action<GameObject> (this.attack3EffHandler), 0.3f, null);
		}
		private void attack1EffHandler(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			GameObject gameObject = CreatUI.getInstance ().creatObj ("eff/dg", this.transform.parent);
			gameObject.transform.eulerAngles = this.transform.eulerAngles;
			gameObject.transform.localScale = new UnityEngine.Vector3 (2f, 2f, 2f);
			// A facing of 0° puts the effect 1.5 units to the right; any other facing puts it 1.5
			// to the left.
			if (this.transform.eulerAngles.y == 0f) 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (1.5f, 0f, 0f);
			} 
			else 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (-1.5f, 0f, 0f);
			}
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.ACTION_ATTACK, this.transform);
		}
		private void attack2EffHandler(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			GameObject gameObject = CreatUI.getInstance ().creatObj ("eff/boss_ci", this.transform.parent);
			gameObject.transform.localScale = new UnityEngine.Vector3 (4f, 4f, 4f);
			if (this.transform.eulerAngles.y == 0f) 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (2.5f, 0f, 0f);
				// The boss_ci effect is turned -90° or +90° about y to match the facing and placed
				// 2.5 units ahead.
				gameObject.transform.eulerAngles = new UnityEngine.Vector3 (0f, -90f, 0f);
			} 
			else 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (-2.5f, 0f, 0f);
				gameObject.transform.eulerAngles = new UnityEngine.Vector3 (0f, 90f, 0f);
			}
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.ACTION_ATTACK, this.transform);
		}
		private void attack3EffHandler(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			GameObject gameObject = CreatUI.getInstance ().creatObj ("eff/dg", this.transform.parent);
			// Two dg effects share one spot. The first is tilted 60° about x relative to the
			// boss's rotation.
			gameObject.transform.eulerAngles = this.transform.eulerAngles + new UnityEngine.Vector3 (60f, 0f, 0f);
			gameObject.transform.localScale = new UnityEngine.Vector3 (2f, 2f, 2f);
			if (this.transform.eulerAngles.y == 0f) 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (1.5f, 0f, 0f);
			} 
			else 
			{
				gameObject.transform.position = this.transform.position + new UnityEngine.Vector3 (-1.5f, 0f, 0f);
			}
			GameObject gameObject2 = CreatUI.getInstance ().creatObj ("eff/dg", this.transform.parent);
			gameObject2.transform.eulerAngles = this.transform.eulerAngles;
			gameObject2.transform.localScale = new UnityEngine.Vector3 (2f, 2f, 2f);
			if (this.transform.eulerAngles.y == 0f) 
			{
				gameObject2.transform.position = this.transform.position + new UnityEngine.Vector3 (1.5f, 0f, 0f);
			} 
			else 
			{
				gameObject2.transform.position = this.transform.position + new UnityEngine.Vector3 (-1.5f, 0f, 0f);
			}
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.ACTION_ATTACK, this.transform);
		}
		private void leiHandler(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.ZHENGPING, 10);
			this.GetComponent<skill.LeiYi> ().fire (this.transform, "mSkill_9");
		}

		private void vigilance()
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			// The band is 25 units wide on each side of the hero. Inside it the boss stays
			// vigilant and any walk back is cancelled.
			if (this.transform.localPosition.x >= GamePorxy.getInstance ().myHero.transform.localPosition.x - 25f 
				&& this.transform.localPosition.x <= GamePorxy.getInstance ().myHero.transform.localPosition.x + 25f) 
			{
				this.isBack = 0;
				this.isVigilance = true;
				return;
			}
			// This runs only on the first check outside the band, so CTR_RIGHT or CTR_LEFT is sent
			// once. No walk is started if x equals moveStart exactly.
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
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			// The walk stops on reaching or passing moveStart from the side recorded in isBack.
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
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			// yingzhi is not reset here, so once it reaches 0 every later call acts.
			this.yingzhi--;
			if (this.yingzhi > 0) 
			{
				return;
			}
			if (this.transform.localPosition.x < GamePorxy.getInstance ().myHero.transform.localPosition.x) 
			{
				// Beyond 25 units the boss walks toward the hero. Within that distance it stops
				// and plays animator type 10.
				if (this.transform.localPosition.x < GamePorxy.getInstance ().myHero.transform.localPosition.x - 25f) 
				{
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_RIGHT, this.transform);
				} 
				else 
				{
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_RIGHT_OVER, this.transform);
					this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 10);
				}
			} 
			else if (this.transform.localPosition.x > GamePorxy.getInstance ().myHero.transform.localPosition.x + 25f) 
			{
				this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
				Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_LEFT, this.transform);
			} 
			else 
			{
				this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
				Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_LEFT_OVER, this.transform);
				this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 10);
			}
		}

		private void chongfengType(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			this.attackType = 1;
			this.chongfengNum = 0;
		}

		private void playBossAttack(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			// The mediator's attack type is set before CTR_ATTACK is dispatched, so the attack is
			// read as type 1.
			this.GetComponent<ActionMediator> ().attackType = 1;
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_ATTACK, this.transform);
		}
		private void playBossSkill(GameObject obj)
		{
			if (this.GetComponent<ActionMediator> ().isDead) 
			{
				return;
			}
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_SKILL_RELEASE, this.transform);
		}
	}
}
