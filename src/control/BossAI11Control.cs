/*
 * Drives a boss on each update. While the hero is within 25 units along x, the boss closes to
 * attack range, strikes, then waits 120 calls before acting again. Once the hero leaves that band,
 * it walks back toward the moveStart x and stops there. Walk and stop requests go out as
 * dispatcher events on the boss transform, while facing is set directly through eulerAngles (y 0
 * faces right, y 180 faces left). Being hurt teleports the boss once per hurt spell to 4 units on
 * the hero's other side.
 */
using System;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI11Control : BossAIBase
	{
		public void Start()
		{
		}

		public void OnDestroy()
		{
		}

		/// <summary>
		/// Order matters: vigilance refreshes isVigilance before the choice between chasing and
		/// returning, and the hurt check runs last so the teleport sets the final position and
		/// facing for this call.
		/// </summary>
		protected override void gameUpdate()
		{
			if (!this.isRun)
			{
				return;
			}
			if (base.GetComponent<ActionMediator>().isDead)
			{
				return;
			}
			this.vigilance();
			if (this.isVigilance)
			{
				this.fineMove();
			}
			else
			{
				this.back();
			}
			// isChange limits the teleport to one per hurt spell; it clears only when a later call
			// sees isHurt false, so a long hurt state does not teleport on every call.
			if (base.GetComponent<ActionMediator>().isHurt && !this.isChange)
			{
				// The effect takes the boss's position before the jump, so it marks where the boss
				// vanished.
				GameObject obj = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent);
				obj.transform.eulerAngles = base.transform.eulerAngles;
				obj.transform.localScale = new Vector3(2f, 2f, 2f);
				obj.transform.localPosition = base.transform.localPosition;
				// Example: boss at x 3 and hero at x 10 puts the boss at x 14 facing left, back
				// toward the hero.
				if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
				{
					base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(4f, 0f, 0f);
				}
				else
				{
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition - new Vector3(4f, 0f, 0f);
				}
				this.isChange = true;
			}
			if (!base.GetComponent<ActionMediator>().isHurt)
			{
				this.isChange = false;
			}
		}

		/// <summary>
		/// The band is inclusive, 25 units either side of the hero: a hero at x 10 accepts boss x
		/// from -15 to 35. Only the call that sees the boss leave the band starts a return walk,
		/// recording its direction in isBack (1 right, 2 left). Standing exactly on moveStart
		/// starts no walk and leaves isBack at 0. A boss that begins outside the band still has
		/// isVigilance false, so it starts no return walk.
		/// </summary>
		private void vigilance()
		{
			if (base.transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25f && base.transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25f)
			{
				this.isBack = 0;
				this.isVigilance = true;
				return;
			}
			if (this.isVigilance)
			{
				this.isVigilance = false;
				if (base.transform.localPosition.x < this.moveStart)
				{
					this.isBack = 1;
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, base.transform);
					return;
				}
				if (base.transform.localPosition.x > this.moveStart)
				{
					this.isBack = 2;
					base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, base.transform);
					return;
				}
			}
		}

		/// <summary>
		/// The &gt;= and &lt;= tests also catch a boss that stepped past moveStart in one move, so
		/// the walk still ends there.
		/// </summary>
		private void back()
		{
			if (this.isBack == 1 && base.transform.localPosition.x >= this.moveStart)
			{
				this.isBack = 0;
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, base.transform);
			}
			if (this.isBack == 2 && base.transform.localPosition.x <= this.moveStart)
			{
				this.isBack = 0;
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, base.transform);
			}
		}

		/// <summary>
		/// yingzhi is a cooldown counted in calls and drops on every call, even while walking.
		/// After an attack the boss acts again on the 120th call. Once yingzhi reaches zero, every
		/// call re-checks distance: beyond attackFW the boss walks toward the hero; within it, the
		/// boss stops, attacks, plays the sound and schedules the slash 0.3 s later.
		/// </summary>
		private void fineMove()
		{
			this.yingzhi--;
			if (this.yingzhi > 0)
			{
				return;
			}
			if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
			{
				// Example: with the hero at x 10 and attackFW 6, the boss keeps walking right
				// while its x is below 4.
				if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - base.GetComponent<ActionMediator>().attackFW)
				{
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, base.transform);
					return;
				}
				base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, base.transform);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
				CreatUI.getInstance().creatObj("sounds/attackSound", base.transform);
				base.invoke(new Action<GameObject>(this.playBossAttackEff), 0.3f, null);
				this.yingzhi = 120;
				return;
			}
			else
			{
				if (base.transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + base.GetComponent<ActionMediator>().attackFW)
				{
					base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, base.transform);
					return;
				}
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, base.transform);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
				CreatUI.getInstance().creatObj("sounds/attackSound", base.transform);
				base.invoke(new Action<GameObject>(this.playBossAttackEff), 0.3f, null);
				this.yingzhi = 120;
				return;
			}
		}

		/// <summary>
		/// Spawns the slash under the boss's parent with the boss's facing, 1.5 units ahead: +1.5
		/// when facing right (y 0), -1.5 for any other facing.
		/// </summary>
		private void playBossAttackEff(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("eff/dg", base.transform.parent);
			gameObject.transform.eulerAngles = base.transform.eulerAngles;
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject.transform.position = base.transform.position + new Vector3(1.5f, 0f, 0f);
				return;
			}
			gameObject.transform.position = base.transform.position + new Vector3(-1.5f, 0f, 0f);
		}

		/// <summary>
		/// First step of a counter cycle: once indexTime passes 30 (the 31st call), it enters type
		/// 1 and walks toward the hero, keeping the direction in isLeft so move can stop the
		/// matching walk.
		/// </summary>
		private void idle()
		{
			if (this.type != 0)
			{
				return;
			}
			this.indexTime++;
			if (this.indexTime <= 30)
			{
				return;
			}
			this.indexTime = 0;
			this.type = 1;
			if (base.transform.position.x > GamePorxy.getInstance().myHero.transform.position.x)
			{
				this.isLeft = true;
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, base.transform);
				return;
			}
			this.isLeft = false;
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, base.transform);
		}

		/// <summary>
		/// On the 61st call of walking, stops the walk in the remembered direction, turns to face
		/// the hero and hands over to skill as type 2.
		/// </summary>
		private void move()
		{
			if (this.type != 1)
			{
				return;
			}
			this.indexTime++;
			if (this.indexTime <= 60)
			{
				return;
			}
			this.indexTime = 0;
			this.type = 2;
			if (this.isLeft)
			{
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, base.transform);
			}
			else
			{
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, base.transform);
			}
			if (base.transform.position.x > GamePorxy.getInstance().myHero.transform.position.x)
			{
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				return;
			}
			base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		}

		/// <summary>
		/// Timeline on indexTime: call 10 starts the attack and skill, call 45 releases it, and
		/// call 100 ends the pass. childType reaches 1 after the first pass, so the cycle returns
		/// to type 0 after a single skill.
		/// </summary>
		private void skill()
		{
			if (this.type != 2)
			{
				return;
			}
			this.indexTime++;
			if (this.indexTime == 10)
			{
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, base.transform);
				return;
			}
			if (this.indexTime == 45)
			{
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, base.transform);
				return;
			}
			if (this.indexTime == 100)
			{
				this.indexTime = 0;
				this.childType++;
				if (this.childType >= 1)
				{
					this.type = 0;
					this.childType = 0;
				}
			}
		}

		private int indexTime;

		private int type;

		private int childType;

		private bool isLeft;

		/// <summary>
		/// Local x anchor that the return walk heads for; it is public, so it is assigned outside
		/// this class.
		/// </summary>
		public float moveStart;

		private bool isVigilance;

		/// <summary>
		/// Return-walk direction: 0 none, 1 walking right, 2 walking left.
		/// </summary>
		private int isBack;

		/// <summary>
		/// Calls left before the next attack decision.
		/// </summary>
		private int yingzhi;

		/// <summary>
		/// True while the current hurt spell has already caused a teleport.
		/// </summary>
		private bool isChange;
	}
}
