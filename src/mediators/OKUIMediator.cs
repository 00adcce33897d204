/*
 * Confirmation dialog. setMsg sets the text and stores an OK callback, an exit callback and a
 * payload. Pressing either button calls its callback with that payload, if a callback was given,
 * then destroys the dialog.
 */
using System;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.mediators
{
	public class OKUIMediator:GameBaseMediator
	{
		public GameObject okBtn;

		public GameObject exitBtn;

		public GameObject msgTxt;

		private Action<object> okFun;

		private Action<object> exitFun;

		private object obj;

		protected override void init ()
		{
			UIEventListener.Get (okBtn).onPress = okBtnOnPressHandler;
			UIEventListener.Get (exitBtn).onPress = exitBtnOnPressHandler;
		}

		public void OnDestroy ()
		{
		}

		/// <summary>
		/// Each call replaces the callbacks and payload from an earlier call. A null callback makes
		/// its button only close the dialog.
		/// </summary>
		public void setMsg (string str, Action<object> okFun = null, Action<object> exitFun = null, object obj = null)
		{
			msgTxt.GetComponent<UILabel> ().text = str;
			this.okFun = okFun;
			this.exitFun = exitFun;
			this.obj = obj;
		}

		private void okBtnOnPressHandler (GameObject btn, bool isDown)
		{
			if (isDown) {
				if (okFun != null) {
					okFun (obj);
				}
				GameObject.Destroy (this.gameObject);
			}
		}


		private void exitBtnOnPressHandler (GameObject btn, bool isDown)
		{
			if (isDown) {
				if (exitFun != null) {
					exitFun (obj);
				}
				GameObject.Destroy (this.gameObject);
			}
		}

		protected override void gameUpdate ()
		{
		}
	}
}
