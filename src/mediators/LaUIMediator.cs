/*
 * Language picker. The 27 labels show the language names from languageDic entries 1 to 27, and one
 * is highlighted as the choice. OK saves the choice to PlayerPrefs and moves on through the
 * Loading scene. The panel slides in on SHOW_LA_UI and slides out on exit, and isExit blocks every
 * press while a slide is running.
 */
using Assets.scripts.control;
using Assets.scripts.ievent;
using Assets.scripts.model;
using UnityEngine;
using Assets.scripts.global;
using UnityEngine.SceneManagement;

namespace Assets.scripts.mediators
{
	public class LaUIMediator:GameBaseMediator
	{
		public int labelNum = 27;

		public GameObject[] labelArr;

		protected override void init ()
		{
			for (int i = 0; i < labelNum; i++) {
				// Label i holds language id i + 1, so choosId is always the language id minus one.
				labelArr [i].GetComponent<UILabel> ().text = GamePorxy.getInstance ().languageDic [i + 1] ["name"];
				UIEventListener.Get (labelArr [i]).onHover = hoverHandler;
				UIEventListener.Get (labelArr [i]).onPress = onPressHandler;
			}
			// Entries 27 and 28 are the OK and exit buttons, so labelArr needs at least 29 items.
			// They share the hover tint but not the pick handler.
			UIEventListener.Get (labelArr [27]).onHover = hoverHandler;
			UIEventListener.Get (labelArr [28]).onHover = hoverHandler;
			UIEventListener.Get (labelArr [27]).onPress = okOnPressHandler;
			UIEventListener.Get (labelArr [28]).onPress = exitOnPressHandler;
			Dispatcher.getInstance ().addEventListener (GlobalEvent.SHOW_LA_UI, showLaHandler);
			choosId = GamePorxy.getInstance ().languageId - 1;
			showChoose ();
		}

		public void OnDestroy ()
		{
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.SHOW_LA_UI, showLaHandler);
		}

		private void showLaHandler (GEvent evt)
		{
			choosId = GamePorxy.getInstance ().languageId - 1;
			showChoose ();
			isExit = true;
			moveTo (gameObject, 0, 0, 30, showOKHandler);
		}

		private void showOKHandler (GameObject obj)
		{
			isExit = false;
			// Sets the exact resting position once the slide has finished.
			transform.localPosition = new Vector3 (0, 0, 0);
		}

		private bool isExit = false;

		private void okOnPressHandler (GameObject btn, bool isDown)
		{
			if (isExit) {
				return;
			}
			if (isDown) {
				GamePorxy.getInstance ().languageId = (choosId + 1);
				PlayerPrefs.SetInt ("languageId", GamePorxy.getInstance ().languageId);
				SceneManager.LoadSceneAsync ("Loading");
			}
		}

		private void exitOnPressHandler (GameObject btn, bool isDown)
		{
			if (isExit) {
				return;
			}
			if (isDown) {
				isExit = true;
				// Tells the start screen to show, then slides this panel out toward x 1920. isExit
				// stays true until the slide's callback clears it.
				Dispatcher.getInstance ().dispatchEvent (GlobalEvent.SHOW_START_UI);
				moveTo (gameObject, 1920, 0, 30, exitOKHandler);
			}
		}

		private void exitOKHandler (GameObject obj)
		{
			isExit = false;
		}

		private int choosId;

		private void showChoose ()
		{
			for (int i = 0; i < labelNum; i++) {
				labelArr [i].GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
			}
			labelArr [choosId].GetComponent<UILabel> ().color = new Color (243f / 255f, 187f / 255f, 109f / 255f);
		}

		private void onPressHandler (GameObject btn, bool isDown)
		{
			if (isExit) {
				return;
			}
			if (isDown) {
				int len = labelArr.Length;
				for (int i = 0; i < len; i++) {
					if (btn == labelArr [i]) {
						choosId = i;
						showChoose ();
						return;
					}
				}
			}
		}

		private void hoverHandler (GameObject btn, bool isOver)
		{
			// The chosen label keeps its highlight colour. Other labels turn cyan on hover and go
			// back to white when the pointer leaves.
			if (btn == labelArr [choosId]) {
				return;
			}
			if (isOver) {
				btn.GetComponent<UILabel> ().color = new Color (41f / 255f, 246f / 255f, 1f, 1f);
			} else {
				btn.GetComponent<UILabel> ().color = new Color (1f, 1f, 1f, 1f);
			}
		}

		protected override void gameUpdate ()
		{
		}
	}
}
