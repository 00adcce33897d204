/*
 * Runs a boss through a numbered attack state held in attackType. After a 120-call countdown, it
 * picks at random among a charge, a weapon skill and a swing with the weapon at twice its size.
 * Entry into the charge and the skill is delayed 0.5 s through base.invoke, with attackType parked
 * at -1 so gameUpdate does nothing meanwhile. Timed callbacks then chain effects, reach changes
 * and weapon scaling, and each branch restores attackType 0 with a fresh countdown. The boss turns
 * toward the hero just before each choice, and effect offsets follow that facing (eulerAngles.y 0
 * right, 180 left).
 */
using System;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI12Control : BossAIBase
	{
		/// <summary>
		/// Starts facing left, with a 120-call wait before the first attack choice.
		/// </summary>
		public void Start()
		{
			this.yingzhi = 120;
			this.attackType = 0;
			base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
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
			// attackType values: -1 waiting on a delayed handler, 0 counting down, 1 charging, 2
			// starting the skill, 3 enlarging the weapon. Any other value makes this call do
			// nothing.
			if (this.attackType == 0)
			{
				this.yingzhi--;
				if (this.yingzhi <= 0)
				{
					// Range(0, 100) on ints returns 0 to 99. The split is 0-32 charge, 33-65 skill
					// and 66-99 enlarge, giving 33, 33 and 34 chances out of 100.
					int num = UnityEngine.Random.Range(0, 100);
					if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					if (num >= 0 && num < 33)
					{
						this.attackType = -1;
						this.shanZi();
						base.invoke(new Action<GameObject>(this.cfHandler), 0.5f, null);
					}
					else if (num >= 33 && num < 66)
					{
						this.attackType = -1;
						this.shanWuqiHong();
						base.invoke(new Action<GameObject>(this.wqSkillHandler), 0.5f, null);
					}
					else
					{
						// The enlarge branch needs no delay and runs on the next call.
						this.attackType = 3;
					}
					// Resetting the counter here means a charge chosen now always runs its full
					// length.
					this.chongfengNum = 0;
				}
			}
			else if (this.attackType == 1)
			{
				// Translate works in local space by default, so the 180-degree turn makes local
				// right point left. Both branches therefore move the boss forward at 15 units per
				// second, on counts 1 to 59.
				this.chongfengNum++;
				if (this.chongfengNum < 60)
				{
					if (base.transform.eulerAngles.y == 0f)
					{
						base.transform.Translate(Vector3.right * 15f * Time.deltaTime);
					}
					else
					{
						base.transform.Translate(Vector3.right * 15f * Time.deltaTime);
					}
				}
				// The == test fires once, because the count rises by one per call and the state
				// leaves 1 right here.
				if (this.chongfengNum == 60)
				{
					this.attackType = 0;
					this.yingzhi = 120;
					base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
				}
			}
			else if (this.attackType == 2)
			{
				// This state lasts a single call. It hides the weapon by zeroing its alpha,
				// releases the skill 0.8 s later and starts fading the weapon back in at 2 s. The
				// 200000 wait keeps the countdown from choosing another attack until showWuqi
				// restores 120.
				base.GetComponent<ActionMediator>().isSkill = false;
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, base.transform);
				this.wuqi.GetComponent<SpriteRenderer>().color = new Color(this.wuqi.GetComponent<SpriteRenderer>().color.r, this.wuqi.GetComponent<SpriteRenderer>().color.g, this.wuqi.GetComponent<SpriteRenderer>().color.b, 0f);
				base.invoke(new Action<GameObject>(this.playBossSkill), 0.8f, null);
				base.invoke(new Action<GameObject>(this.showWuqi), 2f, null);
				this.attackType = 0;
				this.yingzhi = 200000;
			}
			else if (this.attackType == 3)
			{
				// The 120-call countdown restarts at once, so it runs alongside the enlarge
				// sequence rather than after it.
				this.attackType = 0;
				this.yingzhi = 120;
				base.changeScene(this.wuqi, 0, 0.05f, 20, new Action<GameObject>(this.changeBigHandler));
			}
		}

		/// <summary>
		/// Fires 0.5 s after the charge is chosen; gameUpdate sets the animator's type back to 0
		/// when the charge ends.
		/// </summary>
		private void cfHandler(GameObject obj)
		{
			this.attackType = 1;
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 1);
		}

		private void wqSkillHandler(GameObject obj)
		{
			this.attackType = 2;
		}

		/// <summary>
		/// Re-schedules itself every 0.05 s, raising the grey level by 0.1 at full alpha. The
		/// weapon brightens from dark to a white tint in about ten steps (about 0.5 s); then the
		/// countdown restarts at 120 and colorNum resets for the next fade.
		/// </summary>
		private void showWuqi(GameObject obj)
		{
			this.colorNum += 0.1f;
			this.wuqi.GetComponent<SpriteRenderer>().color = new Color(this.colorNum, this.colorNum, this.colorNum, 1f);
			if (this.colorNum >= 1f)
			{
				this.attackType = 0;
				this.yingzhi = 120;
				this.colorNum = 0f;
				return;
			}
			base.invoke(new Action<GameObject>(this.showWuqi), 0.05f, null);
		}

		/// <summary>
		/// Widens attackFW to 10 for the big swing. The ground effect lands at 0.5 s, and at 1 s
		/// attackBack2 sets the reach to 6.5 and starts shrinking the weapon back to scale 1.
		/// </summary>
		private void changeBigHandler(GameObject obj)
		{
			this.wuqi.transform.localScale = new Vector3(2f, 2f, 2f);
			base.GetComponent<ActionMediator>().attackFW = 10f;
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
			base.invoke(new Action<GameObject>(this.attackEff), 0.5f, null);
			base.invoke(new Action<GameObject>(this.attackBack2), 1f, null);
		}

		private void attackEff(GameObject obj)
		{
			// The ground effect sits 2 units ahead of and 2 below the boss, stretched 6 along x
			// and tipped -90 on x.
			GameObject gameObject = CreatUI.getInstance().creatObj("skill/skill_13", base.transform.parent);
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject.transform.position = new Vector3(base.transform.position.x + 2f, base.transform.position.y - 2f, 0f);
			}
			else
			{
				gameObject.transform.position = new Vector3(base.transform.position.x - 2f, base.transform.position.y - 2f, 0f);
			}
			gameObject.transform.localScale = new Vector3(6f, 2f, 2f);
			gameObject.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
		}

		private void attackBack2(GameObject obj)
		{
			base.GetComponent<ActionMediator>().attackFW = 6.5f;
			base.changeScene(this.wuqi, 1, 0.05f, 20, new Action<GameObject>(this.changeSmallHandler));
		}

		private void changeSmallHandler(GameObject obj)
		{
			this.wuqi.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		/// <summary>
		/// Restores normal physics (gravity 3, solid collider, layer 1), resets the countdown, and
		/// reappears 4 units to a random side of the hero, facing them. The effect is spawned after
		/// the move, so it marks where the boss appears. attack1Handler follows 0.5 s later, and
		/// its slash 0.5 s after that.
		/// </summary>
		private void skillBack(GameObject obj)
		{
			this.attackType = 0;
			this.yingzhi = 120;
			base.gameObject.layer = 1;
			base.GetComponent<Rigidbody2D>().gravityScale = 3f;
			base.GetComponent<BoxCollider2D>().isTrigger = false;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(4f, 0f, 0f);
			}
			else
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition - new Vector3(4f, 0f, 0f);
			}
			GameObject obj2 = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent);
			obj2.transform.eulerAngles = base.transform.eulerAngles;
			obj2.transform.localScale = new Vector3(2f, 2f, 2f);
			obj2.transform.localPosition = base.transform.localPosition;
			base.invoke(new Action<GameObject>(this.attack1Handler), 0.5f, null);
		}

		private void playBossSkill(GameObject obj)
		{
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, base.transform);
		}

		private void attack1Handler(GameObject obj)
		{
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 9);
			base.invoke(new Action<GameObject>(this.attack1EffHandler), 0.5f, null);
		}

		/// <summary>
		/// Animator type 10 is followed 0.8 s later by the thrust effect 4 units ahead, rotated on
		/// y by -90 when facing right and 90 when facing left.
		/// </summary>
		private void attack2Handler(GameObject obj)
		{
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
			base.invoke(new Action<GameObject>(this.attack2EffHandler), 0.8f, null);
		}

		/// <summary>
		/// Slash at three times scale, 2 units ahead in the facing direction.
		/// </summary>
		private void attack1EffHandler(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("eff/dg", base.transform.parent);
			gameObject.transform.eulerAngles = base.transform.eulerAngles;
			gameObject.transform.localScale = new Vector3(3f, 3f, 3f);
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject.transform.position = base.transform.position + new Vector3(2f, 0f, 0f);
			}
			else
			{
				gameObject.transform.position = base.transform.position + new Vector3(-2f, 0f, 0f);
			}
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, base.transform);
		}

		private void attack2EffHandler(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("eff/boss_ci", base.transform.parent);
			gameObject.transform.localScale = new Vector3(6f, 6f, 6f);
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject.transform.position = base.transform.position + new Vector3(4f, 0f, 0f);
				gameObject.transform.eulerAngles = new Vector3(0f, -90f, 0f);
			}
			else
			{
				gameObject.transform.position = base.transform.position + new Vector3(-4f, 0f, 0f);
				gameObject.transform.eulerAngles = new Vector3(0f, 90f, 0f);
			}
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, base.transform);
		}

		/// <summary>
		/// Same inclusive 25-unit band: a hero at x 10 accepts boss x from -15 to 35. The call that
		/// sees the boss leave the band starts a walk toward moveStart, with isBack 1 (right) or 2
		/// (left).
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
		/// Ends the return walk once moveStart is reached or passed in the recorded direction.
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
		/// The reach test here is a fixed 25 units. Farther away, the boss walks toward the hero;
		/// within 25, it stops, faces the hero and sets the animator type to 10. yingzhi is not
		/// refilled here, so once it reaches zero, every call repeats the check.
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
				if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 25f)
				{
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, base.transform);
					return;
				}
				base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, base.transform);
				base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
				return;
			}
			else
			{
				if (base.transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 25f)
				{
					base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, base.transform);
					return;
				}
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, base.transform);
				base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
				return;
			}
		}

		private int indexTime;

		private int type;

		private int childType;

		private bool isLeft;

		public float moveStart;

		private bool isVigilance;

		private int isBack;

		/// <summary>
		/// Countdown in calls before the next attack choice.
		/// </summary>
		private int yingzhi;

		/// <summary>
		/// Current attack state; the values are listed in gameUpdate.
		/// </summary>
		private int attackType;

		/// <summary>
		/// Calls elapsed in the current charge.
		/// </summary>
		private int chongfengNum;

		private int skillFoot;

		/// <summary>
		/// Weapon object. It must carry a SpriteRenderer, which the skill hides and showWuqi fades
		/// back in.
		/// </summary>
		public GameObject wuqi;

		/// <summary>
		/// Grey level for the fade-in, rising from 0 to 1.
		/// </summary>
		private float colorNum;
	}
}
