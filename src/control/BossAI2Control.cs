/*
 * Runs a boss that guards an area. While attackType is 0, each gameUpdate checks whether the hero
 * is within 25 units in x, closes in and charges when it is, and walks back to moveStart when the
 * hero leaves. Walking is requested by dispatching CTR_RIGHT/CTR_LEFT and their OVER events; only
 * the charge translates the boss directly. The charge ends in a four-step ground attack, after
 * which idle resumes with a 150-call cooldown.
 */
using System;
using Assets.scripts.global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI2Control : BossAIBase
	{
		private int indexTime;
		private int type;
		private int childType;
		private bool isLeft;
		/// <summary>
		/// Home x, in local coordinates, that the boss walks back to.
		/// </summary>
		public float moveStart;
		private bool isVigilance;
		/// <summary>
		/// 0 means no walk home, 1 means walking right toward moveStart, and 2 means walking left.
		/// </summary>
		private int isBack;
		/// <summary>
		/// Countdown in fineMove calls. It starts at 0, so the first approach can act at once;
		/// 10000000 holds it while chongfengType is pending.
		/// </summary>
		private int yingzhi;
		private int attackType;
		private int chongfengNum;
		private int skillFoot;

		public void Start()
		{
		}

		public void OnDestroy()
		{
		}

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
			if (this.attackType == 0)
			{
				this.vigilance();
				if (this.isVigilance)
				{
					this.fineMove();
					return;
				}
				this.back();
				return;
			}
			else
			{
				if (this.attackType == 1)
				{
					// Moves 12 units per second along the facing for 60 calls, then the ground
					// attack runs on the next call.
					this.chongfengNum++;
					if ((double)base.transform.eulerAngles.y == 0.0)
					{
						base.transform.Translate(Vector3.right * 12f * Time.deltaTime);
					}
					else
					{
						base.transform.Translate(Vector3.right * 12f * Time.deltaTime);
					}
					if (this.chongfengNum >= 60)
					{
						this.attackType = 2;
						return;
					}
				}
				else if (this.attackType == 2)
				{
					if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
					// Reset so the four playBossSkill calls place effects at 1.5, 3, 4.5 and 6
					// units ahead.
					this.skillFoot = 0;
					base.invoke(new Action<GameObject>(this.playBossSkill), 0.2f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill), 0.4f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill), 0.6f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill), 0.8f, null);
					this.attackType = 0;
					this.yingzhi = 150;
				}
				return;
			}
		}

		private void vigilance()
		{
			// Being within 25 units either side of the hero counts as vigilant and cancels any
			// walk home.
			if (base.transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25f && base.transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25f)
			{
				this.isBack = 0;
				this.isVigilance = true;
				return;
			}
			// Only the first call after losing the hero starts the walk home. If x equals
			// moveStart exactly, no walk starts.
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
				}
			}
		}

		private void back()
		{
			// The walk stops once x reaches or passes moveStart.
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

		private void fineMove()
		{
			// The countdown keeps running while the boss walks toward the hero, so once it has
			// expired the boss charges as soon as it is within 15 units.
			this.yingzhi--;
			if (this.yingzhi > 0)
			{
				return;
			}
			if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
			{
				// More than 15 units away, the boss keeps walking toward the hero. Otherwise it
				// stops, faces the hero and starts the charge 0.5 s after shanHong.
				if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 15f)
				{
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, base.transform);
					return;
				}
				base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, base.transform);
				this.yingzhi = 10000000;
				base.shanHong();
				base.invoke(new Action<GameObject>(this.chongfengType), 0.5f, null);
				return;
			}
			else
			{
				if (base.transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 15f)
				{
					base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, base.transform);
					return;
				}
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, base.transform);
				this.yingzhi = 10000000;
				base.shanHong();
				base.invoke(new Action<GameObject>(this.chongfengType), 0.5f, null);
				return;
			}
		}

		private void chongfengType(GameObject obj)
		{
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
			this.attackType = 1;
			this.chongfengNum = 0;
		}

		private void playBossSkill(GameObject obj)
		{
			this.skillFoot++;
			GameObject gameObject = CreatUI.getInstance().creatObj("skill/skill_11", base.transform.parent);
			gameObject.name = "mSkill_11";
			if ((double)base.transform.eulerAngles.y == 0.0)
			{
				// skillFoot * 1.5 puts each effect further ahead in the facing direction, 1 unit
				// below the boss.
				gameObject.transform.localPosition = base.transform.localPosition + new Vector3((float)this.skillFoot * 1.5f, -1f, 0f);
			}
			else
			{
				gameObject.transform.localPosition = base.transform.localPosition - new Vector3((float)this.skillFoot * 1.5f, 1f, 0f);
			}
			gameObject.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
		}
	}
}
