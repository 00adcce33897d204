/*
 * Shows an NPC dialogue panel. setMsg fades it in, sets the text and pauses the game by setting
 * timeScale to 0. Type 1 closes by itself after 6.5 s; otherwise the close button fades it out.
 * Both paths dispatch CLOSE_TALK and set timeScale back to 1. isOver ignores further presses until
 * the fade-out finishes, and type 2 also dispatches SCENE_REMOVE once.
 */
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.@global;

//这是显示NPC对话的UI
namespace Assets.scripts.mediators
{
	public class TSUIMediator : GameBaseMediator
	{
		//对话的label
		public GameObject label;
		
		//关闭的button
		public GameObject btn;
		
		//NPC的名字
		public GameObject nameLabel;

		//type为1时是不停顿连续说话 不能关掉 说完时才去掉
		//type为2时可以关掉  
		public int type;
		
		/// <summary>
		/// Set on the first close press and cleared when the fade-out completes, so the events are
		/// sent once per close.
		/// </summary>
		private bool isOver;
		
		protected override void init()
		{
			GetComponent<UIPanel>().alpha = 0f;


			if(btn != null){
				
				// The button is optional; without one, only the type 1 timer closes the panel.
				UIEventListener.Get(btn).onPress = exitBtnOnPressHandler;
			}
		}
		
		public void OnDestroy()
		{
		}
		
		//设置提示语
		public void setMsg(string msg,string name = ""){
			
			//创建UI
			danru(gameObject, 1,0.2f,1f);
			
			//把时间设为0 游戏暂停
			Time.timeScale = 0f;

			
			label.GetComponent<UILabel>().text = msg;
			
			if(nameLabel != null){
				
				nameLabel.GetComponent<UILabel>().text = name;
			}

			if(type == 1){

				invoke(removeHandler,6.5f,gameObject);
			}
		}

		/// <summary>
		/// Fades the panel out, and removeOKHandler unpauses the game and sends CLOSE_TALK once the
		/// fade ends.
		/// </summary>
		private void removeHandler(GameObject obj){
			
			danchu(gameObject, 1,0.2f,0f,removeOKHandler);
		}
		
		private void removeOKHandler(GameObject obj){
			
			Time.timeScale = 1f;
			
			Dispatcher.getInstance().dispatchEvent(GlobalEvent.CLOSE_TALK);
		}
		
		
		//退出按钮点击事件
		private void exitBtnOnPressHandler(GameObject btn,bool isDown){

			if(isOver == true){

				return;
			}
			
			if(isDown == true){
				
				isOver = true;
				
				Dispatcher.getInstance().dispatchEvent(GlobalEvent.CLOSE_TALK);
				
				danchu(gameObject, 1,0.2f,0f,removeUIHandler);
				
				//如果是特殊的NPC 对话结束后进入场景
				if(type == 2){

					// Resetting type means a later close on the same panel does not dispatch
					// SCENE_REMOVE again.
					type = 0;

					Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_REMOVE);
				}
			}
		}
		
		//删除UI
		private void removeUIHandler(GameObject obj){

			isOver = false;

			Time.timeScale = 1f;
		}
		
		
		protected override void gameUpdate()
		{
		}
	}
}
