/*
 * Runs a boss that stands at one of two x positions and swaps to the other whenever it is hurt.
 * While it is not swapping, gameUpdate counts ticks, faces the boss by isLeft and lets skill()
 * cast a skill_12 object at fixed tick counts. When ActionMediator reports isHurt, changePos hands
 * control to change(). change() fades the body out in 0.05 steps, moves the boss to onePos or
 * twoPos, and fades it back in. Each cast sets the animator type to 5 and queues
 * playBossSkillRelease, which dispatches the release event and sets type back to 0.
 */
using System;

using UnityEngine;

using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.@global;

namespace Assets.scripts.control
{
	public class BossAI3Control : BossAIBase
	{
		/// <summary>
		/// Counts gameUpdate ticks since the last reset. skill() casts at 30, 60, 90 and 120 and
		/// resets at 180, so one cycle is 180 ticks with four casts.
		/// </summary>
		private int indexTime;
		private int type;
		private int childType;
		/// <summary>
		/// When true the boss faces 180° and its last swap moved it to onePos; when false it faces
		/// 0° at twoPos. It starts false.
		/// </summary>
		private bool isLeft;
		public float onePos;
		public float twoPos;

		/// <summary>
		/// Number of casts in the current cycle, used to push each new projectile further out.
		/// </summary>
		private int skillFoot;
		/// <summary>
		/// Current body opacity, stepped by 0.05 per tick between about 0 and 1 during a swap.
		/// </summary>
		private float alphaNum = 1f;
		private bool changePos = false;
		private bool isXS = true;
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
			// While changePos is set, no ticks are counted and no skills are cast until the
			// fade-in finishes.
			if (!this.changePos) 
			{
				this.indexTime++;
				if (this.isLeft) 
				{
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 180f, 0f);
					this.skill ();
				} 
				else 
				{
					this.transform.eulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
					this.skill ();
				}
				// This is checked after the tick's cast. A hit clears both counters, so the cast
				// cycle restarts from tick 0 once the swap ends.
				if (this.GetComponent<ActionMediator> ().isHurt) 
				{
					this.changePos = true;
					this.isXS = true;
					this.indexTime = 0;
					this.skillFoot = 0;
					return;
				}
			} 
			else 
			{
				this.change ();
			}
		}

		private void change()
		{
			if (this.changePos) 
			{
				if (this.isXS) 
				{
					this.alphaNum -= 0.05f;
					this.GetComponent<ActionMediator> ().setAlpha (this.GetComponent<FantasyHeroes.Scripts.Character> ().BodyPelvisRenderer.transform, this.alphaNum);
					// Uses <= because 0.05 float steps from 1 need not land exactly on 0; it takes
					// about 20 ticks.
					if (this.alphaNum <= 0f) 
					{
						if (this.isLeft) 
						{
							this.isLeft = false;
							this.transform.localPosition = new UnityEngine.Vector3 (this.twoPos, this.transform.localPosition.y, this.transform.localPosition.z);
						} 
						else 
						{
							this.isLeft = true;
							this.transform.localPosition = new UnityEngine.Vector3 (this.onePos, this.transform.localPosition.y, this.transform.localPosition.z);
						}
						// The move happens while the body is invisible, and the following ticks
						// fade it back in.
						this.isXS = false;
						return;
					}
				} 
				else 
				{
					this.alphaNum += 0.05f;
					this.GetComponent<ActionMediator> ().setAlpha (this.GetComponent<FantasyHeroes.Scripts.Character> ().BodyPelvisRenderer.transform, this.alphaNum);
					// Once opaque again, clearing changePos lets gameUpdate resume the cast cycle
					// with isLeft already flipped.
					if (this.alphaNum >= 1f) 
					{
						this.changePos = false;
					}
				}
			}
		}
		private void skill()
		{
			if (this.indexTime == 30) 
			{
				this.playBossSkill (null);
				return;
			}
			if (this.indexTime == 60) 
			{
				this.playBossSkill (null);
				return;
			}
			if (this.indexTime == 90) 
			{
				this.playBossSkill (null);
				return;
			}
			if (this.indexTime == 120) 
			{
				this.playBossSkill (null);
				return;
			}
			// Ticks 121 to 179 cast nothing and act as a pause before the cycle restarts.
			if (this.indexTime == 180) 
			{
				this.indexTime = 0;
				this.skillFoot = 0;
			}
		}
		private void playBossSkill(GameObject obj = null)
		{
			// The count is raised before placement, so the four casts sit at local x 3, 6, 9 and
			// 12, all at y 8.
			this.skillFoot++;
			this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 5);
			GameObject gameObject = CreatUI.getInstance ().creatObj ("skill/skill_12", this.transform);
			// Parenting to the boss makes the local offset follow the boss's facing and position.
			gameObject.transform.parent = this.transform;
			gameObject.name = "mSkill_12";
			if (this.transform.eulerAngles.y == 0f) 
			{
				gameObject.transform.localPosition = new UnityEngine.Vector3 ((float)this.skillFoot * 3f, 8f, 0f);
			} 
			else 
			{
				gameObject.transform.localPosition = new UnityEngine.Vector3 ((float)this.skillFoot * 3f, 8f, 0f);
			}
			gameObject.transform.localScale = new UnityEngine.Vector3 (2.5f, 2.5f, 2.5f);
			gameObject.GetComponent<SkillMediator> ().at = this.GetComponent<ActionMediator> ().at;
			// The release event and the animator reset come later, through invoke with 0.2.
			this.invoke (new Action<GameObject> (this.playBossSkillRelease), 0.2f, null);
		}
		private void playBossSkillRelease(GameObject obj)
		{
			Dispatcher.getInstance ().dispatchEvent (GlobalEvent.CTR_SKILL_RELEASE, this.transform);
			this.GetComponent<ActionMediator> ().animator.SetInteger ("type", 0);
		}
	}
}
