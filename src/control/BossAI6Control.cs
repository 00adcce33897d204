/*
 * Drives a boss through a countdown-and-pick loop. gameUpdate decrements yingzhi on each call, and
 * at zero it rolls one of three attacks into attackType and turns the boss toward the hero. A
 * charge runs inside gameUpdate for 60 calls. The two teleport attacks reset attackType to 0 at
 * once and pass the rest of the move to a chain of invoke callbacks (luodiHandler, attack3Handler,
 * attack3EffHandler), so the next countdown runs while those callbacks are still pending. Events
 * go out through Dispatcher, objects are created through CreatUI, and animation is chosen through
 * the "type" integer on the ActionMediator's animator.
 */
using System;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAI6Control : BossAIBase
	{

		private int indexTime = 0;
		private int type = 0;
		private int childType = 0;
		private bool isLeft = false;
		/// <summary>
		/// Home x in local space. vigilance turns the boss back toward it, and back ends that
		/// return once the boss reaches or passes it.
		/// </summary>
		public float moveStart;
		private bool isVigilance;
		private int isBack = 0;
		/// <summary>
		/// Countdown in gameUpdate calls while attackType is 0. It is 120 at start and after a
		/// charge or teleport-behind, and 180 after the drop attack.
		/// </summary>
		private int yingzhi;
		/// <summary>
		/// State read by gameUpdate: 0 counts down, -1 waits for cfHandler, 1 charges, and 2 and 3
		/// are one-call teleport setups.
		/// </summary>
		private int attackType;
		private int chongfengNum;
		private int skillFoot;
		public void Start()
		{
            yingzhi = 120;
			attackType = 0;
			// y 180 faces the boss toward -x and y 0 faces +x; every facing check here uses this
			// convention.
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
				if (yingzhi<=0)
				{
					// Range(0, 100) yields 0–99, so each branch gets about a third: 0–32 charge,
					// 33–65 teleport behind, 66–99 drop from above.
					int a = UnityEngine.Random.Range(0, 100);
					if (a >= 0&& a < 33)
					{
						// -1 matches no branch in gameUpdate, so the boss holds still until
						// cfHandler switches it to 1.
						attackType = -1;
                        shanZi();
                        invoke(cfHandler, 0.5f);
					}
					else if (a >= 33 && a < 66)
					{
						attackType = 2;
					}
					else
					{
						attackType = 3;
					}
					chongfengNum = 0;
					// Facing is set right after the pick, so the charge heads toward where the
					// hero is now, not where the hero is when cfHandler starts it.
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
				// Translate works in the boss's own space by default, so the same Vector3.right
				// moves it toward -x when y is 180, at 15 units per second.
				if (transform.eulerAngles.y == 0)
				{
					transform.Translate(Vector3.right * 15 * Time.deltaTime);
				}
				else
				{
					transform.Translate(Vector3.right * 15 * Time.deltaTime);
				}
				// After 60 calls of charging the boss returns to the countdown, and type 0
				// replaces the type 1 set by cfHandler.
				if (chongfengNum == 60)
				{
					attackType = 0;
					yingzhi = 120;
					GetComponent<ActionMediator>().animator.SetInteger("type", 0);
				}
			}
			else if(attackType == 2)
			{
				// attackType returns to 0 at once, so the next 120-call countdown starts while the
				// invoke chain below is still pending.
				attackType = 0;
				yingzhi = 120;
				// The effect is left at the old position with the boss's facing, before the boss
				// moves.
				GameObject effobj = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
				effobj.transform.eulerAngles = transform.eulerAngles;
				effobj.transform.localScale = new Vector3(2, 2, 2);
				effobj.transform.localPosition = transform.localPosition;
				// Even odds decide the landing: 4 units right of the hero facing -x, or 4 units
				// left facing +x. Either way the boss ends up facing the hero.
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					transform.eulerAngles = new Vector3(0, 180, 0);
					transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(4, 0, 0);
				}
				else
				{
					transform.eulerAngles = new Vector3(0, 0, 0);
					transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition - new Vector3(4, 0, 0);
				}
                invoke(attack3Handler, 0.5f);
			}
			else if(attackType == 3)
			{
				attackType = 0;
				yingzhi = 180;
				GameObject effobj = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
				effobj.transform.eulerAngles = transform.eulerAngles;
				effobj.transform.localScale = new Vector3(2, 2, 2);
				effobj.transform.localPosition = transform.localPosition;
				// Places the boss 10 units above the hero. luodiHandler runs 0.5 later, at
				// whatever x the boss has by then.
				transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(0, 10, 0);
                invoke(luodiHandler, 0.5f);
			}
		}

		/// <summary>
		/// Starts the charge that the attackType 1 branch of gameUpdate carries out.
		/// </summary>
		private void cfHandler(GameObject obj)
		{
			attackType = 1;
			GetComponent<ActionMediator>().animator.SetInteger("type", 1);
		}

		private void attack3Handler(GameObject obj)
		{
			// Re-aims at the hero, because the hero may have moved during the delay.
			if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
			{
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
			else
			{
				transform.eulerAngles = new Vector3(0, 180, 0);
			}
			CreatUI.getInstance().creatObj("sounds/attackSound", transform);
			GetComponent<ActionMediator>().animator.SetInteger("type", 11);
			invoke(attack3EffHandler, 0.3f);
		}

		private void attack3EffHandler(GameObject obj)
		{
			// Two eff/dg effects go at the same spot, 1.5 units out on the facing side; the first
			// is tilted an extra 60 degrees about x.
			GameObject effobj = CreatUI.getInstance().creatObj("eff/dg", transform.parent);
			effobj.transform.eulerAngles = transform.eulerAngles + new Vector3(60,0,0);
			effobj.transform.localScale = new Vector3(2, 2, 2);
			if (transform.eulerAngles.y == 0)
			{
				effobj.transform.position = transform.position + new Vector3(1.5f,0,0);
			}
			else
			{
				effobj.transform.position = transform.position + new Vector3(-1.5f, 0, 0);
			}
			GameObject effobj1 = CreatUI.getInstance().creatObj("eff/dg", transform.parent);
			effobj1.transform.eulerAngles = transform.eulerAngles;
			effobj1.transform.localScale = new Vector3(2, 2, 2);
			if (transform.eulerAngles.y == 0)
			{
				effobj1.transform.position = transform.position + new Vector3(1.5f, 0, 0);
			}
			else
			{
				effobj1.transform.position = transform.position + new Vector3(-1.5f, 0, 0);
			}
			// ACTION_ATTACK goes out after both effects, 0.3 after attack3Handler set type 11.
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, transform);
		}

		private void luodiHandler(GameObject obj)
		{
			GameObject skillobj = CreatUI.getInstance().creatObj("skill/skill_13", transform.parent);
				// The ground effect sits at world y -3 under the boss's current x, whatever the
				// boss's own height.
				skillobj.transform.position = new Vector3(transform.position.x, -3, 0);
			skillobj.transform.localScale = new Vector3(4, 2, 2);
			skillobj.transform.eulerAngles = new Vector3(-90, 0, 0);
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 10);
            // Ends the drop with the same strike used by attack type 2, so type 3 also finishes in
            // attack3Handler and attack3EffHandler.
            invoke(attack3Handler,0.5f);
		}

		private void vigilance()
		{
			// Inside a 50-unit window centred on the hero, the boss stays alert and any return is
			// cancelled.
			if (transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25 && transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25)
			{
				isBack = 0;
				isVigilance = true;
			}
			else
			{
				// Acts only on the first call after leaving the window, because isVigilance is
				// cleared here. Example: with moveStart 10 and the boss at x 4, it sets isBack 1,
				// faces +x and sends CTR_RIGHT. At exactly moveStart, nothing is sent.
				if(isVigilance)
				{
					isVigilance = false;
					if (transform.localPosition.x < moveStart)
					{
						isBack = 1;
						transform.eulerAngles = new Vector3(0, 0, 0);
						Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, transform);
					}
					else if (transform.localPosition.x > moveStart)
					{
						isBack = 2;
						transform.eulerAngles = new Vector3(0, 180, 0);
						Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, transform);
					}
				}
			}
		}

		/// <summary>
		/// Finishes the return started by vigilance. isBack 1 ends at or past moveStart going right
		/// and 2 at or past it going left, each with the matching _OVER event.
		/// </summary>
		private void back()
		{
			if (isBack == 1)
			{
				if (transform.localPosition.x >= moveStart)
				{
					isBack = 0;
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, transform);
				}
			}
			if (isBack == 2)
			{
				if (transform.localPosition.x <= moveStart)
				{
					isBack = 0;
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, transform);
				}
			}
		}

		private void fineMove()
		{
			// Acts only once yingzhi reaches 0. It never resets the counter, so from then on it
			// acts on every call.
			yingzhi--;
			if (yingzhi >0)
			{
				return;
			}
			// Farther than 25 units from the hero, the boss is sent walking toward the hero.
			// Within 25 it stops, faces the hero and sets type 10.
			if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
			{
				if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 25)
				{
					transform.eulerAngles = new Vector3(0, 0, 0);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, transform);
				}
				else
				{
					transform.eulerAngles = new Vector3(0, 0, 0);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, transform);
					GetComponent<ActionMediator>().animator.SetInteger("type", 10);
				}
			}
			else
			{
				if (transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 25)
				{
					transform.eulerAngles = new Vector3(0, 180, 0);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, transform);
				}
				else
				{
					transform.eulerAngles = new Vector3(0, 180, 0);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, transform);
					GetComponent<ActionMediator>().animator.SetInteger("type", 10);
				}
			}
		}


		/// <summary>
		/// Makes the same state change as cfHandler, but also restarts the 60-call charge count and
		/// leaves the animator unchanged.
		/// </summary>
		private void chongfengType(GameObject obj)
		{
			attackType = 1;
			chongfengNum = 0;
		}



		//通用Animation攻击
		private void playBossAttack(GameObject obj)
		{
			// This sets the ActionMediator's field, not this class's attackType, before CTR_ATTACK
			// goes out.
			GetComponent<ActionMediator>().attackType = 1;
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, transform);
		}

		//通用AnimationSKill
		private void playBossSkill(GameObject obj)
		{
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, transform);
		}
	}
}
