/*
 * Runs a boss that stands at one of two set x positions, onePos and twoPos, and swaps between them
 * by fading out and back in. When no swap is under way, gameUpdate counts yingzhi down and then
 * rolls one of three attacks: a timed run of four skill_14 spawns, a jump followed by a three-shot
 * spray, or a hover volley at a fixed point that skill2Back ends. Being hurt, or the end of the
 * volley, sets changePos, and from then on gameUpdate runs only change until the fade-in
 * completes. isLeft records which side the boss is on and decides its facing.
 */
using System;
using Assets.FantasyHeroes.Scripts;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI7Control : BossAIBase
	{
		/// <summary>
		/// true means the boss is at onePos and faces -x; change flips this value on each swap.
		/// </summary>
		private bool isLeft = true;
		private int indexTime = 0;
		private int type = 0;
		private int childType = 0;
		public float onePos;
		public float twoPos;
		/// <summary>
		/// Body opacity from 0 to 1, stepped by 0.05 on each change call.
		/// </summary>
		private float alphaNum = 1;
		private bool isXS = true;
		private int yingzhi = 60;
		/// <summary>
		/// Counts the spawns in the current skill run and sets how far out each one appears.
		/// </summary>
		private int skillFoot =0;
		private bool changePos;
		private int attackType;

		/// <summary>
		/// Effect shown during the hover volley. While it exists, the hurt branch leaves the long
		/// volley countdown in place.
		/// </summary>
		private GameObject wdEff;
		public void Start()
		{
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
			if (this.GetComponent<ActionMediator>().isDead)
			{
				return;
			}
			if (!changePos)
			{
				if (attackType == 0)
				{
					yingzhi--;
					if (yingzhi <= 0)
					{
						// The first test already takes 0–32, so the second range in effect covers
						// 33–65. That gives about a third each to the skill run, the jump and the
						// hover volley.
						int a = UnityEngine.Random.Range(0, 100);
						if (a >= 0 && a < 33)
						{
							attackType = 1;
						}
						else if (a >= 25 && a < 66)
						{
							attackType = 2;
						}
						else
						{
							attackType = 3;
						}
					}
				}
				else if(attackType == 1)
				{
					// indexTime counts calls in this state, and skill acts on fixed counts of it.
					indexTime++;
					if (isLeft)
					{
						transform.eulerAngles = new Vector3(0, 180, 0);
						skill();
					}
					else
					{
						transform.eulerAngles = new Vector3(0, 0, 0);
						skill();
					}
				}
				else if(attackType == 2)
				{
					if (isLeft)
					{
						transform.eulerAngles = new Vector3(0, 180, 0);
					}
					else
					{
						transform.eulerAngles = new Vector3(0, 0, 0);
					}
					// Jump now and call jumpOver 0.08 later; attackType drops to 0 at once with a
					// 150-call wait.
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, transform);
					attackType = 0;
					yingzhi = 150;
                    invoke(jumpOver, 0.08f);
				}
				else if(attackType == 3)
				{
					attackType = 0;
					// 30000 calls keeps the countdown from picking another attack during the
					// volley; skill2Back then sets the real wait of 120.
					yingzhi = 30000;
					// Layer 2, zero gravity and a trigger collider go with the hover at the fixed
					// point below. change restores layer 1, gravity 3 and a solid collider once
					// the fade-in completes.
					gameObject.layer = 2;
					GetComponent<Rigidbody2D>().gravityScale = 0;
					GetComponent<BoxCollider2D>().isTrigger = true;
					GameObject effs = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
					effs.transform.eulerAngles = transform.eulerAngles;
					effs.transform.localScale = new Vector3(2, 2, 2);
					effs.transform.localPosition = transform.localPosition;
					transform.localPosition = new Vector3(75.7f, 15.47f, 0);
					wdEff = CreatUI.getInstance().creatObj("eff/ShieldGreen", transform.parent);
					wdEff.transform.localScale = new Vector3(1, 1, 1);
					wdEff.transform.localPosition = transform.localPosition;
                    // Three shots one second apart from 0.5 on, then skill2Back at 3.5 closes the
                    // volley.
                    invoke(skillFire, .5f);
					invoke(skillFire, 1.5f);
					invoke(skillFire, 2.5f);
					invoke(skill2Back, 3.5f);
				}
				// Checked every call, even mid-attack; being hurt drops any current attack state
				// and starts the fade. A hover volley keeps its countdown until skill2Back ends it.
				if (this.GetComponent<ActionMediator>().isHurt)
				{
					changePos = true;
					isXS = true;

					indexTime = 0;
					skillFoot = 0;
					attackType = 0;
					// Unity's object test is false for an effect that is missing or already
					// destroyed.
					if (!wdEff)
						yingzhi = 60;
				}
			}
			else
			{
				change();
			}
		}

		/// <summary>
		/// Ends the volley: removes the effect and starts the same fade-and-swap used when the boss
		/// is hurt, with a 120-call wait afterward.
		/// </summary>
		private void skill2Back(GameObject obj)
		{
			if (wdEff)
				Destroy(wdEff);
			changePos = true;
			isXS = true;

			indexTime = 0;
			skillFoot = 0;
			attackType = 0;
			yingzhi = 120;
		}

		private void skillFire(GameObject obj)
		{
			GetComponent<ActionMediator>().animator.SetInteger("type", 5);
            invoke(playBossSkill2, .2f);
		}
		//跳跃攻击回调
		private void playBossSkill2(GameObject obj)
		{
			// Six shots fan out from the boss. i 0–2 go left with 200, 400 and 600 force from 1,
			// 1.5 and 2 units out; i 3–5 mirror them to the right; all six get 500 upward.
			for (int i = 0; i < 6; i++)
			{
				GameObject skillobj = CreatUI.getInstance().creatObj("skill/skill_14", transform);
				// Moved to the boss's parent so the shot does not travel with the boss.
				skillobj.transform.parent = transform.parent;
				skillobj.name = "mSkill_14";
				skillobj.transform.eulerAngles = new Vector3(0, 0, 0);
				skillobj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
				skillobj.GetComponent<SkillMediator>().at = GetComponent<ActionMediator>().at;
				skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 500);

				switch (i)
				{
					case 0:
						skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 200);
						skillobj.transform.localPosition = new Vector3(transform.localPosition.x - 1, transform.localPosition.y, 0);
						break;
					case 1:
						skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 400);
						skillobj.transform.localPosition = new Vector3(transform.localPosition.x - 1.5f, transform.localPosition.y, 0);
						break;
					case 2:
						skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 600);
						skillobj.transform.localPosition = new Vector3(transform.localPosition.x - 2, transform.localPosition.y, 0);
						break;
					case 3:
						skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 200);
						skillobj.transform.localPosition = new Vector3(transform.localPosition.x + 1, transform.localPosition.y, 0);
						break;
					case 4:
						skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 400);
						skillobj.transform.localPosition = new Vector3(transform.localPosition.x + 1.5f, transform.localPosition.y, 0);
						break;
					case 5:
						skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 600);
						skillobj.transform.localPosition = new Vector3(transform.localPosition.x + 2, transform.localPosition.y, 0);
						break;
				}
			}
			GetComponent<ActionMediator>().animator.SetInteger("type", 0);
		}

		//跳跃播放结束
		private void jumpOver(GameObject obj)
		{
			// Ends the jump 0.08 after it began, then 0.2 later fires three shots toward the
			// facing side.
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, transform);
			GetComponent<ActionMediator>().animator.SetInteger("type", 5);
            invoke(playBossIdle, 0.2f);
		}

		//跳跃后播放攻击
		private void playBossIdle(GameObject obj)
		{
			// Shot j gets (j+1)·300 upward and (j+1)·200 forward, starting 1 + 0.5(j+1) units
			// ahead. So j 0 gets 300 up and 200 out from 1.5, and j 2 gets 900 up and 600 out from
			// 2.5.
			for (int j = 0; j < 3; j++)
			{

				GameObject skillobj = CreatUI.getInstance().creatObj("skill/skill_14", transform);
				skillobj.transform.parent = transform.parent;
				skillobj.name = "mSkill_14";
				skillobj.transform.eulerAngles = new Vector3(0, 0, 0);
				skillobj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
				skillobj.GetComponent<SkillMediator>().at = GetComponent<ActionMediator>().at;
				skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 300 * (j+1));
				if (transform.eulerAngles.y == 0)
				{
					skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * (200 * (j + 1)));
					skillobj.transform.localPosition = new Vector3(transform.localPosition.x + 1 + (0.5f * (j+1)), transform.localPosition.y, 0);
				}
				else
				{
					skillobj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * (200 * (j + 1)));
					skillobj.transform.localPosition = new Vector3(transform.localPosition.x - 1 - (0.5f * (j + 1)), transform.localPosition.y, 0);
				}
			}
			GetComponent<ActionMediator>().animator.SetInteger("type", 0);
		}

		/// <summary>
		/// Fades out, jumps to the other position, then fades in. At 0.05 per call each half takes
		/// about 20 calls, and the position swaps only once alpha reaches 0.
		/// </summary>
		private void change()
		{
			if (changePos)
			{
				if (isXS)
				{
					alphaNum -= 0.05f;
					GetComponent<ActionMediator>().setAlpha(GetComponent<Character>().BodyPelvisRenderer.transform, alphaNum);
					if (alphaNum <= 0)
					{
						if (isLeft)
						{
							isLeft = false;
							transform.localPosition = new Vector3(twoPos, transform.localPosition.y, transform.localPosition.z);
						}
						else
						{
							isLeft = true;
							transform.localPosition = new Vector3(onePos, transform.localPosition.y, transform.localPosition.z);
						}
						isXS = false;
					}
				}
				else
				{
					alphaNum += 0.05f;
					GetComponent<ActionMediator>().setAlpha(GetComponent<Character>().BodyPelvisRenderer.transform, alphaNum);
					// Facing is set on every fade-in call: -x at onePos (isLeft true), +x at
					// twoPos.
					if (isLeft)
					{
						transform.eulerAngles = new Vector3(0, 180, 0);
					}
					else
					{
						transform.eulerAngles = new Vector3(0, 0, 0);
					}
					if (alphaNum >= 1)
					{
						// Undoes attackType 3's layer 2, zero gravity and trigger collider.
						// Clearing changePos hands control back to the attack loop.
						gameObject.layer = 1;
						GetComponent<Rigidbody2D>().gravityScale = 3;
						GetComponent<BoxCollider2D>().isTrigger = false;
						changePos = false;
					}
				}
			}
		}

		private void skill()
		{
			// Four spawns happen at calls 30, 60, 90 and 120, then nothing until 240, when the
			// state returns to waiting. yingzhi is already 0 or less by then, so the next attack
			// is rolled on the following call.
			if (indexTime == 30)
			{
				playBossSkill();
			}
			else if (indexTime == 60)
			{
				playBossSkill();
			}
			else if (indexTime == 90)
			{
				playBossSkill();
			}
			else if (indexTime == 120)
			{
				playBossSkill();
			}
			else if (indexTime == 240)
			{
				indexTime = 0;
				skillFoot = 0;
				attackType = 0;
			}
		}

		//通用SKill
		private void playBossSkill(GameObject obj = null)
		{
			skillFoot++;
			GetComponent<ActionMediator>().animator.SetInteger("type", 5);
			GameObject skillobj = CreatUI.getInstance().creatObj("skill/skill_14", transform);
			// Parented to the boss, so local x runs along the boss's facing and both branches can
			// use the same value. skillFoot 1–4 places the spawns 2.5, 5, 7.5 and 10 units ahead
			// at height 8.
			skillobj.transform.parent = transform;
			skillobj.name = "mSkill_14";
			if (transform.eulerAngles.y == 0)
			{
				skillobj.transform.localPosition = new Vector3(skillFoot * 2.5f, 8, 0);
			}
			else
			{
				skillobj.transform.localPosition = new Vector3(skillFoot * 2.5f, 8, 0);
			}
			skillobj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			skillobj.GetComponent<SkillMediator>().at = GetComponent<ActionMediator>().at;
            // CTR_SKILL_RELEASE and type 0 follow 0.2 after each spawn.
            invoke(playBossSkillRelease,.2f);
		}
		private void playBossSkillRelease(GameObject obj)
		{
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, transform);
			GetComponent<ActionMediator>().animator.SetInteger("type", 0);
		}
	}
}
