/*
 * Handles the title menu buttons, with isExit acting as an input lock. The lock starts closed and
 * opens on UI_SHOW_OK. The start, ctr and la buttons each close it, raise the event for their
 * target panel and slide this panel 1920 along x; showLaHandler reopens the lock when the slide
 * ends. SHOW_START_UI slides the menu back to the origin and reopens input on arrival, and the
 * exit button quits the application.
 */
using UnityEngine;
using Assets.scripts.@global;
using Assets.scripts.ievent;

namespace Assets.scripts.mediators
{
    public class StartUIMediator : GameBaseMediator
    {
        public GameObject startBtn;
        public GameObject ctrBtn;
        public GameObject laBtn;
        public GameObject exitBtn;

        /// <summary>
        /// While true, every button press is ignored, which covers the time before UI_SHOW_OK and
        /// every slide.
        /// </summary>
        private bool isExit = true;

        //>>>init
        protected override void init()
        {
            UIEventListener.Get(startBtn).onPress = startBtnOnPressHandler;
            UIEventListener.Get(laBtn).onPress = laBtnOnPressHandler;
            UIEventListener.Get(ctrBtn).onPress = ctrBtnOnPressHandler;
            UIEventListener.Get(exitBtn).onPress = exitBtnOnPressHandler;

            Dispatcher.getInstance().addEventListener(GlobalEvent.SHOW_START_UI, showStartHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.UI_SHOW_OK, showOKHandler);
        }

        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SHOW_START_UI, showStartHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.UI_SHOW_OK, showOKHandler);
        }

        private void showOKHandler(GEvent evt)
        {
            // GEvent overload for the UI_SHOW_OK event; the GameObject overload below is the
            // moveTo callback.
            isExit = false;
        }

        //>>>start
        private void startBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit) return;
            if (isDown)
            {
                // Locks input before the slide so a second press cannot start another transition.
                isExit = true;
                //第二个界面
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SHOW_SAVE_UI);
                //第一个界面
                moveTo(this.gameObject, 1920, 0, 30, showLaHandler);
            }
        }

        private void showStartHandler(GEvent evt)
        {
            // Input stays locked until the move back finishes.
            isExit = true;
            //第一个界面
            moveTo(this.gameObject, 0, 0, 30, showOKHandler);
        }

        private void showOKHandler(GameObject obj)
        {
            isExit = false;
            // Snaps exactly to the origin after the move.
            this.transform.localPosition = new Vector3(0, 0, 0);
        }

        //>>>ctr
        private void ctrBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit) return;
            if (isDown)
            {
                isExit = true;
                //第二个界面
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SHOW_CTR_UI);
                //第一个界面
                moveTo(this.gameObject, 1920, 0, 30, showLaHandler);
            }
        }

        //>>>la
        private void laBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit) return;
            if (isDown)
            {
                isExit = true;
                //第二个界面
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SHOW_LA_UI);
                //第一个界面
                moveTo(this.gameObject, 1920, 0, 30, showLaHandler);
            }
        }

        //>>>show next ui
        private void showLaHandler(GameObject obj)
        {
            // Unlocks input once the menu has slid away.
            isExit = false;
        }

        //>>>exit
        private void exitBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit) return;
            if (isDown)
            {
                // Application.Quit does nothing inside the Unity editor.
                Application.Quit();
            }
        }

        protected override void gameUpdate()
        {

        }
    }
}
