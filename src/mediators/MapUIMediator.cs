/*
 * Map travel panel. showMap marks each destination and slides the panel in. Pressing a destination
 * slides the panel away, sets mapId, resets posId, plays a sound and dispatches SCENE_REMOVE.
 * Every slide-out ends by setting Time.timeScale back to 1.
 */
using Assets.scripts.control;
using Assets.scripts.ievent;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.mediators
{
	public class MapUIMediator:GameBaseMediator
	{

		public GameObject[] panelArr;

		public GameObject[] btnArr;

		public GameObject[] btnLabelArr;

		public GameObject exitBtn;

		/// <summary>
		/// Map id for each button index. btnArr and panelArr must not be longer than these eight
		/// entries, and showMap indexes btnArr and btnLabelArr up to panelArr's length.
		/// </summary>
		private int[] mapArr = {
			2,
			7,
			15,
			24,
			34,
			41,
			0,
			0
		};

		protected override void init ()
		{
			UIEventListener.Get (exitBtn).onPress = exitBtnOnPressHandler;
			int len = btnArr.Length;
			for (int i = 0; i < len; i++) {
				UIEventListener.Get (btnArr [i]).onPress = btnOnPressHandler;
			}
		}

		public void OnDestroy ()
		{
		}

		public void showMap ()
		{
			int len = panelArr.Length;
			for (int i = 0; i < len; i++) {
				// The button for the current map is hidden, and getCSZ decides whether each
				// destination's panel is shown.
				if (mapArr [i] == GamePorxy.getInstance ().mapId) {
					btnArr [i].GetComponent<UISprite> ().alpha = 0;
					btnLabelArr [i].GetComponent<UILabel> ().alpha = 0;
				} else {
					btnArr [i].GetComponent<UISprite> ().alpha = 1;
					btnLabelArr [i].GetComponent<UILabel> ().alpha = 1;
				}
				if (GamePorxy.getInstance ().getCSZ (mapArr [i])) {
					panelArr [i].GetComponent<UIPanel> ().alpha = 1;
				} else {
					panelArr [i].GetComponent<UIPanel> ().alpha = 0;
				}
			}
			isRemove = false;
			moveTo (gameObject, 0, 0, 20);
		}

		private bool isRemove = false;

		private void btnOnPressHandler (GameObject btn, bool isDown)
		{
			// isRemove blocks further presses from the moment a slide-out starts. Only showMap
			// clears it.
			if (isRemove) {
				return;
			}
			if (isDown) {
				int len = btnArr.Length;
				for (int i = 0; i < len; i++) {
					if (btn == btnArr [i]) {
						isRemove = true;
						moveTo (gameObject, 0, 1080, 20, backHandler);
						GamePorxy.getInstance ().mapId = mapArr [i];
						GamePorxy.getInstance ().posId = 0;
						CreatUI.getInstance ().creatObj ("sounds/csSound", transform);
						Dispatcher.getInstance ().dispatchEvent (global.GlobalEvent.SCENE_REMOVE);
						return;
					}
				}
			}
		}

		protected override void gameUpdate ()
		{
		}

		private void exitBtnOnPressHandler (GameObject btn, bool isDown)
		{
			if (isRemove) {
				return;
			}
			if (isDown) {
				isRemove = true;
				moveTo (gameObject, 0, 1080, 20, backHandler);
			}
		}

		private void backHandler (GameObject obj)
		{
			Time.timeScale = 1;
		}

		public void showMove ()
		{
			moveTo (gameObject, 0, 0, 20);
		}
	}
}
