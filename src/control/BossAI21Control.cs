/*
 * Runs a boss through a state machine keyed on attackType. While attackType is 0, gameUpdate
 * counts yingzhi down and then rolls one of several attacks. Attack 1 runs over many calls;
 * attacks 2 to 6 start in a single call and finish in handlers scheduled with base.invoke. Those
 * handlers resize or recolour wuqi, spawn skill prefabs and dispatch control events through the
 * Dispatcher. Facing is stored as eulerAngles.y, 0 for facing right and 180 for left, and the
 * handlers read it back to choose directions.
 */
using System;
using Assets.scripts.global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI21Control : BossAIBase
	{
		private int indexTime;
		private int type;
		private int childType;
		private bool isLeft;
		public float moveStart;
		private bool isVigilance;
		private int isBack;
		/// <summary>
		/// Countdown in gameUpdate calls while attackType is 0. Attacks reload it, and large values
		/// such as 30000 or 200000 keep the countdown from reaching zero before a delayed handler
		/// changes attackType.
		/// </summary>
		private int yingzhi;
		/// <summary>
		/// 0 is the idle countdown, -1 waits for cfHandler, 1 is the multi-call dash, and 2 to 6
		/// are one-call attack starts handled in the else branch of gameUpdate. Any other value
		/// makes gameUpdate do nothing.
		/// </summary>
		private int attackType;
		/// <summary>
		/// Call counter for the dash (attack 1), reset to 0 whenever a new attack is rolled.
		/// </summary>
		private int chongfengNum;
		private int skillFoot;
		/// <summary>
		/// Sprite object that the enlarge and shrink handlers rescale and that attack 6 and
		/// showWuqi recolour; it needs a SpriteRenderer.
		/// </summary>
		public GameObject wuqi;
		/// <summary>
		/// Brightness used by showWuqi, rising from 0 to about 1 and reset to 0 when the fade ends.
		/// </summary>
		private float colorNum;
		private bool isXS;

		/// <summary>
		/// The first attack is rolled after 120 gameUpdate calls, and the boss starts out facing
		/// left (y 180).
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
			// Nothing happens until isRun is set, and nothing more happens once the ActionMediator
			// reports death.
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
				this.yingzhi--;
				if (this.yingzhi <= 0)
				{
					// Integer Random.Range excludes 100, so num is 0 to 99. 0-15 gives the delayed
					// dash; 16-31, 32-47 and 48-63 give attacks 2, 3 and 4 (16% each); 64-82 gives
					// 5 (19%); 83-99 gives 6 (17%). For example, num 70 selects attack 5.
					int num = UnityEngine.Random.Range(0, 100);
					if (num >= 0 && num < 16)
					{
						// -1 matches no branch below, so the boss stands still for the 0.5 s until
						// cfHandler switches it to the dash.
						this.attackType = -1;
						base.shanZi();
						base.invoke(new Action<GameObject>(this.cfHandler), 0.5f, null);
					}
					else if (num >= 16 && num < 32)
					{
						this.attackType = 2;
					}
					else if (num >= 32 && num < 48)
					{
						this.attackType = 3;
					}
					else if (num >= 48 && num < 64)
					{
						this.attackType = 4;
					}
					else if (num >= 64 && num < 83)
					{
						this.attackType = 5;
					}
					else
					{
						this.attackType = 6;
					}
					// The boss faces the hero before the rolled attack starts: y 0 when it is left
					// of the hero, otherwise 180.
					if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					this.chongfengNum = 0;
				}
			}
			else if (this.attackType == 1)
			{
				this.chongfengNum++;
				// The animator type is reset to 0 at the start of each of the three dash legs.
				if (this.chongfengNum == 1 || this.chongfengNum == 101 || this.chongfengNum == 201)
				{
					base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
				}
				// The legs are calls 1-59, 101-159 and 201-259. Each moves 20 units per second
				// along local right, which the y rotation turns toward the facing. Calls 60-100
				// and 160-200 are pauses.
				if (this.chongfengNum < 60 || (this.chongfengNum > 100 && this.chongfengNum < 160) || (this.chongfengNum > 200 && this.chongfengNum < 260))
				{
					if ((double)base.transform.eulerAngles.y == 0.0)
					{
						base.transform.Translate(Vector3.right * 20f * Time.deltaTime);
					}
					else
					{
						base.transform.Translate(Vector3.right * 20f * Time.deltaTime);
					}
				}
				// The boss turns round at the end of each leg, so the legs alternate direction.
				if (this.chongfengNum == 60 || this.chongfengNum == 160 || this.chongfengNum == 260)
				{
					base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
					if ((double)base.transform.eulerAngles.y == 0.0)
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
				}
				// Call 260 ends the dash: idle resumes with a 180-call countdown, and jumpOver
				// follows the jump event 0.4 s later.
				if (this.chongfengNum == 260)
				{
					this.attackType = 0;
					this.yingzhi = 180;
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, base.transform);
					base.invoke(new Action<GameObject>(this.jumpOver), 0.4f, null);
				}
			}
			else
			{
				if (this.attackType == 2)
				{
					if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					if ((double)base.transform.eulerAngles.y == 0.0)
					{
						// A single push in the facing direction. Attack 2 then returns to idle at
						// once, and changeBigHandler finishes the strike.
						base.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 200f);
					}
					else
					{
						base.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 200f);
					}
					this.attackType = 0;
					this.yingzhi = 120;
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, base.transform);
					base.changeScene(this.wuqi, 0, 0.05f, 20, new Action<GameObject>(this.changeBigHandler));
					return;
				}
				if (this.attackType == 3)
				{
					this.attackType = 0;
					this.yingzhi = 120;
					// Leaves a boss_remove effect at the old spot, then teleports 4 units to one
					// side of the hero, turned toward it. Placed at +4 the boss faces left (y
					// 180); placed at -4 it faces right.
					GameObject gameObject = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent);
					gameObject.transform.eulerAngles = base.transform.eulerAngles;
					gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
					gameObject.transform.localPosition = base.transform.localPosition;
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
					// attack3Handler runs 0.5 s later and repeats attack 2's jump and enlarge
					// sequence.
					base.invoke(new Action<GameObject>(this.attack3Handler), 0.5f, null);
					return;
				}
				if (this.attackType == 4)
				{
					if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					this.attackType = 0;
					// This cooldown (300 calls) is longer than attack 2's or 3's, and
					// changeBig2Handler strikes twice.
					this.yingzhi = 300;
					base.changeScene(this.wuqi, 0, 0.05f, 20, new Action<GameObject>(this.changeBig2Handler));
					return;
				}
				if (this.attackType == 5)
				{
					this.attackType = 0;
					// The boss leaves play with layer 2, no gravity, a trigger collider and a
					// position 5000 units up. Meanwhile eight skill_26 drops fall at 0.2 s spacing
					// from 1 s to 2.4 s. yingzhi 30000 stops idle from rolling again before
					// skillBack runs at 5 s.
					this.yingzhi = 30000;
					base.gameObject.layer = 2;
					base.GetComponent<Rigidbody2D>().gravityScale = 0f;
					base.GetComponent<BoxCollider2D>().isTrigger = true;
					GameObject gameObject2 = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent);
					gameObject2.transform.eulerAngles = base.transform.eulerAngles;
					gameObject2.transform.localScale = new Vector3(2f, 2f, 2f);
					gameObject2.transform.localPosition = base.transform.localPosition;
					base.transform.localPosition = new Vector3(0f, 5000f, 0f);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 1f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 1.2f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 1.4f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 1.6f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 1.8f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 2f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 2.2f, null);
					base.invoke(new Action<GameObject>(this.playBossSkill5), 2.4f, null);
					base.invoke(new Action<GameObject>(this.skillBack), 5f, null);
					return;
				}
				if (this.attackType == 6)
				{
					if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					// Hides wuqi by setting its alpha to 0, releases the skill 0.8 s later, and
					// starts showWuqi at 2 s. yingzhi 200000 keeps idle waiting until showWuqi
					// resets it to 120.
					base.GetComponent<ActionMediator>().isSkill = false;
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, base.transform);
					this.wuqi.GetComponent<SpriteRenderer>().color = new Color(this.wuqi.GetComponent<SpriteRenderer>().color.r, this.wuqi.GetComponent<SpriteRenderer>().color.g, this.wuqi.GetComponent<SpriteRenderer>().color.b, 0f);
					base.invoke(new Action<GameObject>(this.playBossSkillRelease), 0.8f, null);
					base.invoke(new Action<GameObject>(this.showWuqi), 2f, null);
					this.attackType = 0;
					this.yingzhi = 200000;
				}
			}
		}

		/// <summary>
		/// Scheduled 0.5 s after the -1 roll; the dash counter was already reset to 0 when the
		/// attack was rolled.
		/// </summary>
		private void cfHandler(GameObject obj)
		{
			this.attackType = 1;
		}

		private void playBossSkill5(GameObject obj)
		{
			// Created under the boss, then moved under the boss's parent. Its parent-local x is a
			// random integer 0 to 17 and its y is -22. at is copied from the boss's
			// ActionMediator, and a jcdSound object is created under the boss.
			GameObject gameObject = CreatUI.getInstance().creatObj("skill/skill_26", base.transform);
			gameObject.transform.parent = base.transform.parent;
			gameObject.name = "mSkill_26";
			int min = UnityEngine.Random.Range(0, 18);
			gameObject.transform.localPosition = new Vector3((float)min, -22f, 0f);
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			gameObject.transform.eulerAngles = new Vector3(0f, 0f, 180f);
			gameObject.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
			CreatUI.getInstance().creatObj("sounds/jcdSound", base.transform);
		}

		private void skillBack(GameObject obj)
		{
			// Ends attack 5: restores layer 1, gravity 3 and a solid collider, and teleports
			// beside the hero as attack 3 does. One second later attackTypeChange forces attack 4,
			// so attack 5 always chains into attack 4; yingzhi 120000 holds idle during that
			// second.
			this.attackType = 0;
			this.yingzhi = 120000;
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
			GameObject gameObject = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent);
			gameObject.transform.eulerAngles = base.transform.eulerAngles;
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			gameObject.transform.localPosition = base.transform.localPosition;
			base.invoke(new Action<GameObject>(this.attackTypeChange), 1f, null);
		}

		private void attackTypeChange(GameObject obj)
		{
			this.attackType = 4;
		}

		private void showWuqi(GameObject obj)
		{
			// Raises r, g and b together by 0.1 every 0.05 s with alpha 1, so wuqi reappears dark
			// and brightens. After about ten steps colorNum reaches 1; idle then resumes with a
			// 120-call countdown, and colorNum is reset for the next attack 6.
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

		private void changeBig2Handler(GameObject obj)
		{
			// Strikes twice with attack5, once at once and once 1.5 s later, then starts shrinking
			// wuqi through attackBack2 at 2.5 s.
			this.wuqi.transform.localScale = new Vector3(2f, 2f, 2f);
			this.attack5(null);
			base.invoke(new Action<GameObject>(this.attack5), 1.5f, null);
			base.invoke(new Action<GameObject>(this.attackBack2), 2.5f, null);
		}

		private void attack5(GameObject obj = null)
		{
			// Each strike dispatches the attack event and spawns the ground effect 0.5 s later.
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
			base.invoke(new Action<GameObject>(this.attackEff), 0.5f, null);
		}

		private void attack3Handler(GameObject obj)
		{
			// Facing is checked again after the teleport, because the hero may have moved during
			// the 0.5 s delay.
			if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			else
			{
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			}
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, base.transform);
			base.changeScene(this.wuqi, 0, 0.05f, 20, new Action<GameObject>(this.changeBigHandler));
		}

		private void changeBigHandler(GameObject obj)
		{
			// Shared by attacks 2 and 3: doubles wuqi, dispatches attack and jump-over, spawns the
			// ground effect at 0.5 s and starts shrinking wuqi at 1 s.
			this.wuqi.transform.localScale = new Vector3(2f, 2f, 2f);
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, base.transform);
			base.invoke(new Action<GameObject>(this.attackEff), 0.5f, null);
			base.invoke(new Action<GameObject>(this.attackBack2), 1f, null);
		}

		private void attackEff(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("skill/skill_13", base.transform.parent);
			// skill_13 goes 2 units ahead of the boss in its facing direction and 2 units below
			// it, in world coordinates, stretched 6 wide. ZHENGPING is dispatched with 20.
			if ((double)base.transform.eulerAngles.y == 0.0)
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
			// Passes 1 where the enlarging calls pass 0; changeSmallHandler then restores wuqi to
			// scale 1.
			base.changeScene(this.wuqi, 1, 0.05f, 20, new Action<GameObject>(this.changeSmallHandler));
		}

		private void changeSmallHandler(GameObject obj)
		{
			this.wuqi.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		private void wuqiRemove()
		{
			// Lowers wuqi's alpha by 0.1 per call. At 0, attackType 5 or 2 selects a barrage whose
			// handler sets that same attackType again 1.2 s later, and yingzhi 12000000 holds idle
			// until then.
			this.wuqi.GetComponent<SpriteRenderer>().color -= new Color(0f, 0f, 0f, 0.1f);
			if (this.wuqi.GetComponent<SpriteRenderer>().color.a <= 0f)
			{
				if (this.attackType == 5)
				{
					this.playBossSkill2(null);
					base.invoke(new Action<GameObject>(this.wuqiShow2Handler), 1.2f, null);
				}
				else if (this.attackType == 2)
				{
					this.playBossSkill(null);
					base.invoke(new Action<GameObject>(this.wuqiShowHandler), 1.2f, null);
				}
				this.attackType = 0;
				this.yingzhi = 12000000;
			}
		}

		private void wuqiShow()
		{
			// Raises alpha by 0.1 per call and returns to idle with a 120-call countdown once
			// alpha reaches 1.
			this.wuqi.GetComponent<SpriteRenderer>().color += new Color(0f, 0f, 0f, 0.1f);
			if (this.wuqi.GetComponent<SpriteRenderer>().color.a >= 1f)
			{
				this.attackType = 0;
				this.yingzhi = 120;
			}
		}

		private void wuqiShowHandler(GameObject obj = null)
		{
			this.attackType = 2;
			this.isXS = false;
		}

		private void wuqiShow2Handler(GameObject obj = null)
		{
			this.attackType = 5;
			this.isXS = false;
		}

		private void playBossSkill2(GameObject obj = null)
		{
			// Six skill_24 spawns at 0.2 s spacing from 0.2 s to 1.2 s, the last one matching
			// wuqiShow2Handler's 1.2 s delay.
			base.invoke(new Action<GameObject>(this.playBossSkill3), 0.2f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill3), 0.4f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill3), 0.6f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill3), 0.8f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill3), 1f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill3), 1.2f, null);
		}

		private void playBossSkill3(GameObject obj = null)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("skill/skill_24", base.transform);
			gameObject.transform.parent = base.transform.parent;
			gameObject.name = "mSkill_24";
			int min = UnityEngine.Random.Range(0, 18);
			// Parent-local x is a random integer 0 to 17 at height 10, rotated 180 degrees about
			// z.
			gameObject.transform.localPosition = new Vector3((float)min, 10f, 0f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.eulerAngles = new Vector3(0f, 0f, 180f);
			gameObject.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
		}

		private void playBossSkill(GameObject obj = null)
		{
			// Six skill casts at 0.2 s spacing; each clears isSkill, dispatches skill start and
			// releases 0.1 s later.
			base.invoke(new Action<GameObject>(this.playBossSkill4), 0.2f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill4), 0.4f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill4), 0.6f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill4), 0.8f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill4), 1f, null);
			base.invoke(new Action<GameObject>(this.playBossSkill4), 1.2f, null);
		}

		private void playBossSkill4(GameObject obj = null)
		{
			base.GetComponent<ActionMediator>().isSkill = false;
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, base.transform);
			base.invoke(new Action<GameObject>(this.playBossSkillRelease), 0.1f, null);
		}

		private void playBossSkillRelease(GameObject obj)
		{
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, base.transform);
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
		}

		private void jumpOver(GameObject obj)
		{
			// Finishes the dash with animator type 10, a downward push of 1500 and a push of 1500
			// in the facing direction, then runs jidi 0.3 s later.
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, base.transform);
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
			base.GetComponent<Rigidbody2D>().AddForce(Vector3.down * 1500f);
			if ((double)base.transform.eulerAngles.y == 0.0)
			{
				base.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 1500f);
			}
			else
			{
				base.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 1500f);
			}
			base.invoke(new Action<GameObject>(this.jidi), 0.3f, null);
		}

		private void jidi(GameObject obj)
		{
			// skill_13 spawns 2 units below the boss, 4 wide and centred on its x whichever way it
			// faces. ZHENGPING is dispatched with 20, as in attackEff.
			base.GetComponent<Rigidbody2D>().Sleep();
			base.GetComponent<Rigidbody2D>().WakeUp();
			GameObject gameObject = CreatUI.getInstance().creatObj("skill/skill_13", base.transform.parent);
			if ((double)base.transform.eulerAngles.y == 0.0)
			{
				gameObject.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 2f, 0f);
			}
			else
			{
				gameObject.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 2f, 0f);
			}
			gameObject.transform.localScale = new Vector3(4f, 2f, 2f);
			gameObject.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
		}
	}
}
