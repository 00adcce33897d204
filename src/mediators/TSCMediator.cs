/*
 * Runs a launch device that throws the hero upward. Each gameUpdate checks whether the hero is
 * within 1.5 units of pan; if so it arms the device and shows prompt 7, and otherwise it disarms
 * it and hides the prompt. A CTR_TALK event fires only while armed and idle: it pushes the hero
 * right and up, then swings gan 6° per call for 15 calls and back again, and firing is allowed
 * again once the swing ends.
 */
using UnityEngine;
using Assets.scripts.control;
using Assets.scripts.ievent;
using Assets.scripts.@global;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
	public class TSCMediator : GameBaseMediator
	{
		public GameObject gan;

		public GameObject pan;
		
		private GameObject tsWord;


		private bool isMayFire;
		
		private bool isFire;

		private bool isTurn;
		private int turnNum;
		
		protected override void init()
		{
			// The prompt panel starts fully transparent, and TSWordMediator fades it in and out.
			tsWord = CreatUI.getInstance().creatPanel("ui/tsWord","UI Root/Camera");
			
			tsWord.GetComponent<UIPanel>().alpha = 0f;





			Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_TALK, talkHandler);
		}
		
		public void OnDestroy()
		{
			Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_TALK, talkHandler);
		}

		private void talkHandler(GEvent evt){


			if(isMayFire == true && isFire == false){
			
				isFire = true;

				isTurn = true;

				GamePorxy.getInstance().myHero.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 1000f);

				GamePorxy.getInstance().myHero.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 3700f);
			}
		}

		protected override void gameUpdate()
		{
			// show and remove run on every call, and TSWordMediator's isShow guard turns the
			// repeated calls into no-ops.
			if((pan.transform.position - GamePorxy.getInstance().myHero.transform.position).magnitude < 1.5f && isFire == false){

				isMayFire = true;
				tsWord.GetComponent<TSWordMediator>().show(7);
			}else{

				isMayFire = false;

				tsWord.GetComponent<TSWordMediator>().remove();
			}

			if(isFire == true){

				if(isTurn == true){

					turnNum ++;

					gan.transform.Rotate(new Vector3(0f,0f,-6f));

					// 15 steps of -6° turn gan 90°; the return branch then counts turnNum back to
					// 0 with +6° steps, which restores the start angle.
					if(turnNum >= 15){

						isTurn = false;
					}
				}else{

					turnNum --;

					gan.transform.Rotate(new Vector3(0f,0f,6f));

					if(turnNum <= 0){
						
						isFire = false;
					}
				}
			}
		}
	}
}
