/*
 * Drives a boss as a state machine keyed on attackType, advanced once per gameUpdate call. While
 * attackType is 0 the yingzhi counter runs down, then a roll of 0 to 99 picks one of four moves.
 * The charge runs over many calls, counted by chongfengNum. The other moves are started in one
 * call and then carried on by delayed callbacks queued with invoke, which the base class's
 * invokeRun counts down. Either gameUpdate or a callback puts attackType back to 0 and reloads
 * yingzhi. Facing is read from eulerAngles.y (0 faces +x, 180 faces -x), and effect offsets are
 * mirrored from it.
 */
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.skill;
using System;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI9Control : BossAIBase
	{
		private int indexTime;

		private int type;

		private int childType;

		private bool isLeft;

		/// <summary>
		/// X position in the parent's local space that vigilance and back treat as home: leaving
		/// the hero's range walks the boss toward it, and reaching or passing it ends the walk.
		/// </summary>
		public float moveStart;

		private bool isVigilance;

		/// <summary>
		/// 0 when not returning, 1 while walking right toward moveStart, 2 while walking left; back
		/// uses it to know which side of moveStart ends the walk.
		/// </summary>
		private int isBack;

		/// <summary>
		/// Countdown, in gameUpdate calls, before the next move is rolled; reloaded with 120, 180
		/// or 30000 depending on the move, and also spent by fineMove.
		/// </summary>
		private int yingzhi;

		/// <summary>
		/// State code: 0 is the idle countdown, -1 waits for cfHandler, 1 is the charge, and 2 to 4
		/// are one-shot moves that gameUpdate starts and clears back to 0 in the same call.
		/// </summary>
		private int attackType;

		/// <summary>
		/// Calls elapsed in the current charge; cleared at every roll, and it drives the charge
		/// timeline at 60, 101 and 160.
		/// </summary>
		private int chongfengNum;

		private int skillFoot;

		public void Start()
		{
			// Idle for 120 calls before the first roll, facing -x.
			yingzhi = 120;
			attackType = 0;
			base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		}

		public void OnDestroy()
		{
		}

		protected override void gameUpdate()
		{
			// Nothing runs until run() sets isRun, and a dead boss neither rolls nor moves.
			if (!isRun)
			{
				return;
			}
			if (base.GetComponent<ActionMediator>().isDead)
			{
				return;
			}
			if (attackType == 0)
			{
				yingzhi--;
				if (yingzhi <= 0)
				{
					// Range(0, 100) returns 0 to 99, so each band below covers 25 values: for
					// example, 30 picks the vanish move and 80 picks the combo.
					int num = UnityEngine.Random.Range(0, 100);
					if (num >= 0 && num < 25)
					{
						// -1 matches none of the branches below, so the boss stands still while
						// its eyes flash until cfHandler switches it to the charge 0.5 s later.
						attackType = -1;
						shanZi();
						invoke(cfHandler, 0.5f, null);
					}
					else if (num >= 25 && num < 50)
					{
						attackType = 2;
					}
					else if (num >= 50 && num < 75)
					{
						attackType = 3;
					}
					else
					{
						attackType = 4;
					}
					chongfengNum = 0;
				}
				return;
			}
			if (attackType == 1)
			{
				// Charge timeline in calls: 1–59 run forward, 60 turn and stop the run animation,
				// 61–100 stand, 101 restart the run animation, 101–160 run back, 160 return to
				// idle.
				chongfengNum++;
				if (chongfengNum == 101)
				{
					base.GetComponent<ActionMediator>().animator.SetInteger("type", 1);
				}
				if (chongfengNum < 60 || chongfengNum > 100)
				{
					// Translate moves along the object's own x axis, so after the 180° turn at
					// call 60 the same vector carries the boss the other way, at 15 units per
					// second.
					if (base.transform.eulerAngles.y == 0f)
					{
						base.transform.Translate(Vector3.right * 15f * Time.deltaTime);
					}
					else
					{
						base.transform.Translate(Vector3.right * 15f * Time.deltaTime);
					}
				}
				if (chongfengNum == 60)
				{
					if (base.transform.eulerAngles.y == 0f)
					{
						base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					}
					else
					{
						base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					}
					base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
				}
				if (chongfengNum == 160)
				{
					attackType = 0;
					yingzhi = 120;
					base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
				}
				return;
			}
			if (attackType == 2)
			{
				attackType = 0;
				// The move ends in skillBack after 5 s; 30000 keeps the idle countdown from
				// rolling another move while the boss is hidden, and skillBack sets it back to
				// 120.
				yingzhi = 30000;
				// While hidden the boss neither falls nor blocks: gravity is off and the collider
				// becomes a trigger; skillBack restores layer 1, gravity 3 and a solid collider.
				base.gameObject.layer = 2;
				base.GetComponent<Rigidbody2D>().gravityScale = 0f;
				base.GetComponent<BoxCollider2D>().isTrigger = true;
				GameObject gameObject = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent);
				gameObject.transform.eulerAngles = base.transform.eulerAngles;
				gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
				gameObject.transform.localPosition = base.transform.localPosition;
				// Parking the boss far above the stage takes it out of view without deactivating
				// the object.
				base.transform.localPosition = new Vector3(0f, 5000f, 0f);
				// Eight strikes, one every 0.2 s from 1 s to 2.4 s.
				invoke(playBossSkill, 1f, null);
				invoke(playBossSkill, 1.2f, null);
				invoke(playBossSkill, 1.4f, null);
				invoke(playBossSkill, 1.6f, null);
				invoke(playBossSkill, 1.8f, null);
				invoke(playBossSkill, 2f, null);
				invoke(playBossSkill, 2.2f, null);
				invoke(playBossSkill, 2.4f, null);
				invoke(skillBack, 5f, null);
				return;
			}
			if (attackType == 3)
			{
				attackType = 0;
				yingzhi = 120;
				GameObject gameObject2 = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent);
				gameObject2.transform.eulerAngles = base.transform.eulerAngles;
				gameObject2.transform.localScale = new Vector3(2f, 2f, 2f);
				gameObject2.transform.localPosition = base.transform.localPosition;
				// Teleports 4 units to a random side of the hero, facing the hero: on the +x side
				// the boss faces -x (180), on the -x side it faces +x (0).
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
				// The strike follows 0.5 s after the teleport effect.
				invoke(attack3Handler, 0.5f, null);
			}
			else
			{
				if (attackType != 4)
				{
					return;
				}
				// Turns toward the hero before the three-hit combo; when the x positions are equal
				// it faces -x.
				if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
				{
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				}
				else
				{
					base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				}
				// Combo at 0.5, 1 and 1.5 s with animator types 3, 10 and 11; each handler adds
				// its own effect 0.3 s later.
				invoke(attack1Handler, 0.5f, null);
				invoke(attack2Handler, 1f, null);
				invoke(attack3Handler, 1.5f, null);
				attackType = 0;
				// Longer idle of 180 calls after the combo.
				yingzhi = 180;
			}
		}

		private void cfHandler(GameObject obj)
		{
			// Ends the -1 wait started by the 25% roll; the charge counter was already cleared at
			// the roll.
			attackType = 1;
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 1);
		}

		private void skillBack(GameObject obj)
		{
			// Undoes the hidden state set up by attackType 2, reappears beside the hero using the
			// same side choice as attackType 3, then strikes after 0.5 s.
			attackType = 0;
			yingzhi = 120;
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
			invoke(attack3Handler, 0.5f, null);
		}

		private void playBossSkill(GameObject obj)
		{
			// Created under the boss, then moved to the boss's parent so it does not follow the
			// boss, which is parked far away while these fall.
			GameObject gameObject = CreatUI.getInstance().creatObj("skill/skill_14", base.transform);
			gameObject.transform.parent = base.transform.parent;
			gameObject.name = "mSkill_14";
			// Integer Range leaves out the max, so x is 66 to 83 in the parent's local space,
			// dropped from y 20.
			int num = UnityEngine.Random.Range(66, 84);
			gameObject.transform.localPosition = new Vector3(num, 20f, 0f);
			gameObject.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			// Copies the boss's at value onto the projectile's SkillMediator.
			gameObject.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
		}

		private void attack1Handler(GameObject obj)
		{
			CreatUI.getInstance().creatObj("sounds/attackSound", base.transform);
			// The animator type picks the attack animation; the effect and the ACTION_ATTACK event
			// follow 0.3 s later in the matching Eff handler.
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 3);
			invoke(attack1EffHandler, 0.3f, null);
		}

		private void attack2Handler(GameObject obj)
		{
			CreatUI.getInstance().creatObj("sounds/attackSound", base.transform);
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
			invoke(attack2EffHandler, 0.3f, null);
		}

		private void attack3Handler(GameObject obj)
		{
			CreatUI.getInstance().creatObj("sounds/attackSound", base.transform);
			base.GetComponent<ActionMediator>().animator.SetInteger("type", 11);
			invoke(attack3EffHandler, 0.3f, null);
		}

		private void attack1EffHandler(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("eff/dg", base.transform.parent);
			gameObject.transform.eulerAngles = base.transform.eulerAngles;
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			// Places the slash 1.5 units in front: +x when eulerAngles.y is 0, -x otherwise.
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject.transform.position = base.transform.position + new Vector3(1.5f, 0f, 0f);
			}
			else
			{
				gameObject.transform.position = base.transform.position + new Vector3(-1.5f, 0f, 0f);
			}
			// Tells listeners that an attack lands at this moment, passing the boss transform as
			// the source.
			Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.ACTION_ATTACK, base.transform);
		}

		private void attack2EffHandler(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("eff/boss_ci", base.transform.parent);
			gameObject.transform.localScale = new Vector3(4f, 4f, 4f);
			// The spike effect goes 2.5 units ahead, turned -90° or +90° about y to match the
			// facing.
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject.transform.position = base.transform.position + new Vector3(2.5f, 0f, 0f);
				gameObject.transform.eulerAngles = new Vector3(0f, -90f, 0f);
			}
			else
			{
				gameObject.transform.position = base.transform.position + new Vector3(-2.5f, 0f, 0f);
				gameObject.transform.eulerAngles = new Vector3(0f, 90f, 0f);
			}
			Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.ACTION_ATTACK, base.transform);
		}

		private void attack3EffHandler(GameObject obj)
		{
			GameObject gameObject = CreatUI.getInstance().creatObj("eff/dg", base.transform.parent);
			// The first slash is tilted 60° about x from the boss's rotation.
			gameObject.transform.eulerAngles = base.transform.eulerAngles + new Vector3(60f, 0f, 0f);
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject.transform.position = base.transform.position + new Vector3(1.5f, 0f, 0f);
			}
			else
			{
				gameObject.transform.position = base.transform.position + new Vector3(-1.5f, 0f, 0f);
			}
			// The second slash goes at the same spot in front of the boss.
			GameObject gameObject2 = CreatUI.getInstance().creatObj("eff/dg", base.transform.parent);
			gameObject2.transform.eulerAngles = base.transform.eulerAngles - new Vector3(60f, 0f, 0f);
			gameObject2.transform.eulerAngles = base.transform.eulerAngles;
			gameObject2.transform.localScale = new Vector3(2f, 2f, 2f);
			if (base.transform.eulerAngles.y == 0f)
			{
				gameObject2.transform.position = base.transform.position + new Vector3(1.5f, 0f, 0f);
			}
			else
			{
				gameObject2.transform.position = base.transform.position + new Vector3(-1.5f, 0f, 0f);
			}
			Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.ACTION_ATTACK, base.transform);
		}

		private void leiHandler(GameObject obj)
		{
			// Shakes the camera for 10 calls through CameraControl's ZHENGPING listener, then
			// LeiYi fires the object named mSkill_9 from the boss.
			Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.ZHENGPING, 10);
			base.GetComponent<LeiYi>().fire(base.transform, "mSkill_9");
		}

		private void vigilance()
		{
			// Being within 25 units of the hero on x marks the boss alert and clears isBack; for
			// example, a hero at 50 covers 25 to 75.
			if (base.transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25f && base.transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25f)
			{
				isBack = 0;
				isVigilance = true;
			}
			else
			{
				// Leaving range starts a return only once, on the first call after the boss was
				// alert.
				if (!isVigilance)
				{
					return;
				}
				isVigilance = false;
				// Exactly at moveStart neither branch runs and no walk starts.
				if (base.transform.localPosition.x < moveStart)
				{
					isBack = 1;
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_RIGHT, base.transform);
				}
				else if (base.transform.localPosition.x > moveStart)
				{
					isBack = 2;
					base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
					Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_LEFT, base.transform);
				}
			}
		}

		private void back()
		{
			// Ends the walk once moveStart is reached or passed, sending the stop event that
			// matches the direction.
			if (isBack == 1 && base.transform.localPosition.x >= moveStart)
			{
				isBack = 0;
				Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_RIGHT_OVER, base.transform);
			}
			if (isBack == 2 && base.transform.localPosition.x <= moveStart)
			{
				isBack = 0;
				Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_LEFT_OVER, base.transform);
			}
		}

		private void fineMove()
		{
			// Shares yingzhi with gameUpdate, so both count down the same timer.
			yingzhi--;
			if (yingzhi > 0)
			{
				return;
			}
			// Approaches the hero until within 25 units, then stops and plays animator type 10:
			// with the hero at 40, a boss at 10 walks right and a boss at 20 stops.
			if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
			{
				if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 25f)
				{
					base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
					Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_RIGHT, base.transform);
					return;
				}
				base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_RIGHT_OVER, base.transform);
				base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
			}
			else if (base.transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 25f)
			{
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_LEFT, base.transform);
			}
			else
			{
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				Dispatcher.getInstance().dispatchEvent(global.GlobalEvent.CTR_LEFT_OVER, base.transform);
				base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
			}
		}
	}
}
