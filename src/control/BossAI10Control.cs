/*
 * Runs a boss enemy as a state machine on attackType that gameUpdate advances once per call. In
 * state 0 it counts yingzhi down; at zero it faces the hero and picks one of four attacks with
 * equal odds: a charge, a jump toward the hero, a weapon-enlarging strike, or a two-hit combo.
 * Each attack sets attackType, queues timed callbacks through invoke, and then returns to state 0
 * with a fresh countdown. The callbacks share attackFW on ActionMediator and the scale of wuqi, so
 * each raise is undone by a later callback (attackBack, attackBack2, changeSmallHandler). Actions
 * reach the rest of the game as Dispatcher events that carry the boss transform.
 */
using UnityEngine;
using Assets.scripts.ievent;
using Assets.scripts.model;
using Assets.scripts.@global;
using Assets.scripts.mediators;

namespace Assets.scripts.control
{
	public class BossAI10Control : BossAIBase
	{

		private int indexTime;
		
		
		
		private int type;
		
		private int childType;
		
		
		private bool isLeft;
		
		public float moveStart;
		
		
		private bool isVigilance;
		
		private int isBack;
		
		
		/// <summary>
		/// Number of gameUpdate calls left before the next attack is chosen; it only counts down
		/// while attackType is 0.
		/// </summary>
		private int yingzhi;
		
		/// <summary>
		/// Current state: 0 idle countdown, -1 waiting for the charge to start, 1 charging, and 2
		/// to 4 one-call attacks that fall straight back to 0.
		/// </summary>
		private int attackType;

		/// <summary>
		/// Counts gameUpdate calls during a charge; it is reset to 0 each time an attack is chosen.
		/// </summary>
		private int chongfengNum;

		private int skillFoot;

		/// <summary>
		/// Weapon object that the strike attack scales up to 2 and back down to 1.
		/// </summary>
		public GameObject wuqi;

		public void Start ()
		{
			yingzhi = 120;
			attackType = 0;

			// Starts facing left, which is the 180° y rotation that every facing check treats as
			// "not right".
			transform.eulerAngles = new Vector3(0f,180f,0f);
		}
		
		public void OnDestroy ()
		{
		}
		
		/// <summary>
		/// No branch matches state -1, so the boss stands still from the charge wind-up until
		/// cfHandler switches to state 1 half a second later.
		/// </summary>
		protected override void gameUpdate ()
		{
			// isRun comes from the base class, and no state advances while it is false.
			if(!isRun){

				return;
			}
			if(GetComponent<ActionMediator>().isDead == true){

				return;
			}

			if(attackType == 0){

				yingzhi--;
				
				if(yingzhi <= 0){

					// Random.Range with integers excludes the upper bound, so num is 0 to 99 and
					// each band of 25 covers a quarter of the rolls.
					int num = Random.Range(0,100);
				
					// The boss turns to face the hero before the attack starts, so later facing
					// checks (eulerAngles.y == 0 for right) aim at the hero.
					if(transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x){

						transform.eulerAngles = new Vector3(0f,0f,0f);
					}else{

						transform.eulerAngles = new Vector3(0f,180f,0f);
					}
					
					if(num >= 0 && num < 25){
						
						// State -1 blocks both the countdown and a second pick until cfHandler
						// sets state 1.
						attackType = -1;

						shanZi();

						invoke (cfHandler,0.5f);
					}else if(num >= 25 && num < 50){
						
						attackType = 2;
					}else if(num >= 50 && num < 75){
						
						attackType = 3;
					}else{
						
						attackType = 4;
					}

					chongfengNum = 0;
				}
			}else if(attackType == 1){

				chongfengNum++;

				// Moves on calls 1 to 59 and stops on call 60, which ends the charge.
				if(chongfengNum < 60){


					// Translate works in local space by default, so under the 180° rotation
					// Vector3.right carries the boss leftwards; both branches make the same call.
					if(transform.eulerAngles.y == 0f){

						transform.Translate(Vector3.right * 15f * Time.deltaTime);
					}else{

						transform.Translate(Vector3.right * 15f * Time.deltaTime);
					}
				}

				if(chongfengNum == 60){

					attackType = 0;
					// The charge resets the countdown itself, because state 1 does not pass
					// through the reset done when an attack is picked.
					yingzhi = 120;

					GetComponent<ActionMediator>().animator.SetInteger("type",0);
				}

			}else if(attackType == 2){


				if(transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x){

					transform.eulerAngles = new Vector3(0f,0f,0f);
					// The push is applied once, on the single call spent in state 2; jumpOver
					// later ends the jump and lands the hit.
					GetComponent<Rigidbody2D>().AddForce(Vector3.right * 500f);
				}else{
					
					transform.eulerAngles = new Vector3(0f,180f,0f);
					GetComponent<Rigidbody2D>().AddForce(Vector3.left * 500f);
				}

				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP,transform);

				attackType = 0;
				// A longer pause of 180 calls follows the jump, compared with 120 after the charge
				// or the strike.
				yingzhi = 180;

				invoke(jumpOver,0.2f);
			}else if(attackType == 3){

				attackType = 0;
				yingzhi = 120;
				
				// The base changeScene is given the weapon and changeBigHandler; that handler
				// enlarges the weapon and starts the strike.
				changeScene(wuqi,0,0.05f,20,changeBigHandler);
			}else if(attackType == 4){

				// attackFW is raised to 9 for the combo, and attackBack restores 6.5 at 2.5s. Hit 1
				// starts at 0.5s and its effect comes at 1.0s. Hit 2 starts at 1.5s and its effect
				// comes at 2.3s.
				GetComponent<ActionMediator>().attackFW = 9f;
				invoke(attack1Handler,0.5f);
				invoke(attack2Handler,1.5f);

				invoke(attackBack,2.5f);

				attackType = 0;
				// The combo's callbacks run until 2.5 s, and the 200-call pause keeps a new attack
				// from starting on top of them.
				yingzhi = 200;
			}
		}

		/// <summary>
		/// Runs 0.5 s after the charge wind-up; it sets state 1 so gameUpdate starts moving the
		/// boss, and sets the animator to type 1.
		/// </summary>
		private void cfHandler(GameObject obj){

			attackType = 1;

			GetComponent<ActionMediator>().animator.SetInteger("type",1);
		}

		/// <summary>
		/// Doubles the weapon, raises attackFW to 10 and sends the attack event; the ground effect
		/// follows at 0.5 s and the reset at 1 s.
		/// </summary>
		private void changeBigHandler(GameObject obj){

			wuqi.transform.localScale = new Vector3(2f,2f,2f);

			GetComponent<ActionMediator>().attackFW = 10f;
			
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK,transform);

			invoke(attackEff,0.5f);

			invoke(attackBack2,1f);
		}

		private void attackEff(GameObject obj){

			GameObject go = CreatUI.getInstance().creatObj("skill/skill_13",transform.parent);
			
			if(transform.eulerAngles.y == 0f){

				// The effect is placed 2 units ahead of the boss on its facing side and 2 units
				// below it.
				go.transform.position = new Vector3(transform.position.x + 2f,transform.position.y - 2f,0f);
			}else{
				
				go.transform.position = new Vector3(transform.position.x - 2f,transform.position.y - 2f,0f);
			}
			
			go.transform.localScale = new Vector3(6f,2f,2f);
			
			go.transform.eulerAngles = new Vector3(-90f,0f,0f);

			// The shake event carries the value 20.
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING,20);
		}


		/// <summary>
		/// Runs 0.2 s after the jump push; it ends the jump, then sends the attack and plays the
		/// hit sound.
		/// </summary>
		private void jumpOver(GameObject obj){

			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER,transform);

			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK,transform);

			CreatUI.getInstance().creatObj("sounds/attackSound",transform);
		}

		private void attackBack(GameObject obj){
			
			GetComponent<ActionMediator>().attackFW = 6.5f;
		}

		/// <summary>
		/// Restores attackFW to 6.5 and shrinks the weapon through changeScene, with
		/// changeSmallHandler setting scale 1 at the end.
		/// </summary>
		private void attackBack2(GameObject obj){
			
			GetComponent<ActionMediator>().attackFW = 6.5f;

			changeScene(wuqi,1,0.05f,20,changeSmallHandler);
		}

		private void changeSmallHandler(GameObject obj){

			wuqi.transform.localScale = new Vector3(1f,1f,1f);
		}
		
		
		private void skillBack(GameObject obj){
			
			attackType = 0;
			yingzhi = 120;
			
			gameObject.layer = 1;
			
			GetComponent<Rigidbody2D>().gravityScale = 3;

			GetComponent<BoxCollider2D>().isTrigger = false;

			if(Random.Range(0,2) == 0){

				transform.eulerAngles = new Vector3(0f,180f,0f);

				transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(4f,0f,0f);
			}else{
				
				transform.eulerAngles = new Vector3(0f,0f,0f);

				transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition - new Vector3(4f,0f,0f);
			}


			GameObject removeEff = CreatUI.getInstance().creatObj("eff/boss_remove",transform.parent);

			removeEff.transform.eulerAngles = transform.eulerAngles;
			removeEff.transform.localScale = new Vector3(2f,2f,2f);

			removeEff.transform.localPosition = transform.localPosition;


			invoke(attack1Handler,0.5f);
		}

		private void playBossSkill(GameObject obj){

			GameObject go = CreatUI.getInstance().creatObj("skill/skill_14",transform);
			
			go.transform.parent = transform.parent;

			go.name = "mSkill_14";

			int ds = Random.Range(-9,9);

			go.transform.localPosition = new Vector3(ds,10,0);

			go.transform.localScale = new Vector3(2.5f,2.5f,2.5f);

			go.GetComponent<SkillMediator>().at = GetComponent<ActionMediator>().at;
		}

		/// <summary>
		/// First combo hit: sets animator type 9, and the hit lands 0.5 s later in
		/// attack1EffHandler.
		/// </summary>
		private void attack1Handler(GameObject obj){

			GetComponent<ActionMediator>().animator.SetInteger("type", 9);
			invoke(attack1EffHandler,0.5f);
		}
		
		/// <summary>
		/// Second combo hit: sets animator type 10, and the hit lands 0.8 s later in
		/// attack2EffHandler.
		/// </summary>
		private void attack2Handler(GameObject obj){

			GetComponent<ActionMediator>().animator.SetInteger("type", 10);

			invoke(attack2EffHandler,0.8f);
		}

		/// <summary>
		/// Plays the sound, places a 3x slash effect 2 units ahead on the facing side, and sends
		/// ACTION_ATTACK for the hit.
		/// </summary>
		private void attack1EffHandler(GameObject obj){
			
			CreatUI.getInstance().creatObj("sounds/attackSound",transform);
			
			GameObject skill2 = CreatUI.getInstance().creatObj("eff/dg",transform.parent);
			
			skill2.transform.eulerAngles = transform.eulerAngles;
			
			skill2.transform.localScale = new Vector3(3f,3f,3f);
			
			if(transform.eulerAngles.y == 0f){

				skill2.transform.position = transform.position + new Vector3(2f,0f,0f);
			}else{
				
				skill2.transform.position = transform.position + new Vector3(-2f,0f,0f);
			}
			
			
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK,transform);
		}

		/// <summary>
		/// Places a 6x thrust effect 4 units ahead, turned -90° about y when facing right and 90°
		/// when facing left, then sends ACTION_ATTACK.
		/// </summary>
		private void attack2EffHandler(GameObject obj){
			
			CreatUI.getInstance().creatObj("sounds/attackSound",transform);

			GameObject skill2 = CreatUI.getInstance().creatObj("eff/boss_ci",transform.parent);
			
			skill2.transform.localScale = new Vector3(6f,6f,6f);
			
			if(transform.eulerAngles.y == 0f){

				skill2.transform.position = transform.position + new Vector3(4f,0f,0f);

				skill2.transform.eulerAngles = new Vector3(0f,-90f,0f);
			}else{
				
				skill2.transform.position = transform.position + new Vector3(-4f,0f,0f);

				skill2.transform.eulerAngles = new Vector3(0f,90f,0f);
			}
			
			
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK,transform);
		}
		
		
		//警戒
		private void vigilance(){
			
			if(transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25 && transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25){
				isBack = 0;
				isVigilance = true;
				return;
			}
			
			if(isVigilance){
				
				isVigilance = false;
				if(transform.localPosition.x < moveStart){
					isBack = 1;

					transform.eulerAngles = new Vector3(0f,0f,0f);
					
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT,transform);
				}else if(transform.localPosition.x > moveStart){
					isBack = 2;

					transform.eulerAngles = new Vector3(0f,180f,0f);

					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT,transform);
				}
			}
		}
		
		//返回
		private void back(){
			if(isBack == 1 && transform.localPosition.x >= moveStart){
				
				isBack = 0;
				
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER,transform);
			}
			
			if(isBack == 2 && transform.localPosition.x <= moveStart){
				
				isBack = 0;
				
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER,transform);
			}
		}

		private void fineMove(){

			yingzhi--;

			if(yingzhi > 0){

				return;
			}

			if(transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x){
				
				if(transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 25f){
					
					transform.eulerAngles = new Vector3(0f,0f,0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT,transform);
				}else{
					
					transform.eulerAngles = new Vector3(0f,0f,0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER,transform);
					
					GetComponent<ActionMediator>().animator.SetInteger("type",10);
				}
			}else{
				
				if(transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 25f){
					
					transform.eulerAngles = new Vector3(0f,180f,0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT,transform);
				}else{
					
					transform.eulerAngles = new Vector3(0f,180f,0f);
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER,transform);
					
					GetComponent<ActionMediator>().animator.SetInteger("type",10);
				}
			}
		}
	}
}
