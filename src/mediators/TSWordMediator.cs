/*
 * Shows or hides a one-line prompt by fading its panel. show maps a type from 0 to 8 to a language
 * key, splits that text at '@', and joins the hero's key_talk between the first two pieces. The
 * isShow flag makes repeated show or remove calls no-ops, so callers can call them on every frame.
 */
using UnityEngine;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
	public class TSWordMediator : GameBaseMediator
	{
		public GameObject txt;

		public bool isShow;

		
		protected override void init()
		{
		}
		
		public void OnDestroy()
		{
		}
		
		public void show(int type){


			// While the prompt is already showing, a call with a different type does not change
			// the text.
			if(isShow == true){

				return;
			}

			isShow = true;


			string str = "";

			switch(type){
				
			case 0:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord1"];
				break;
				
			case 1:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord2"];
				break;
				
			case 2:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord3"];
				break;
				
			case 3:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord4"];
				break;
				
			case 4:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord5"];
				break;
				
			case 5:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord7"];
				break;
				
			case 6:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord6"];
				break;
			case 7:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord8"];
				break;
			case 8:
				
				str = GamePorxy.getInstance().getLanguage()["ui_tsWord9"];
				break;
			}

			// The text needs at least one '@': a type outside 0 to 8 leaves str empty, Split
			// returns one element, and reading arr[1] throws.
			string[] arr = str.Split('@');

			string finalStr = arr[0] + GamePorxy.getInstance().heroVO.key_talk + arr[1];

			txt.GetComponent<UILabel>().text = finalStr;
			
			
			danru(gameObject,1,0.1f,1);
		}
		
		public void remove(){


			if(isShow == false){

				return;
			}
			isShow = false;
			
			danchu(gameObject,1,0.1f,0);
		}
		
		
		protected override void gameUpdate()
		{
		}
	}
}
