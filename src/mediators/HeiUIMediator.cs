/*
 * Runs the overlay that sequences scene transitions through the dispatcher. UI_INIT_OK runs danchu
 * and then dispatches UI_SHOW_OK. SCENE_REMOVE runs danru and then dispatches SCENE_DELETE with
 * false. SCENE_REMOVE_LOSE shows the lose label, creates a sound after 1 and dispatches
 * SCENE_DELETE with true after 5. FY_EFF_START runs danru with 0.5, and FY_EFF_OVER sets the panel
 * alpha to 0. All listeners are added in init and removed in OnDestroy.
 */
using UnityEngine;
using Assets.scripts.control;
using Assets.scripts.ievent;
using Assets.scripts.@global;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
    public class HeiUIMediator : GameBaseMediator
    {
        public GameObject lose;
        /// <summary>
        /// Rate passed to danru and danchu. A rate carried by FY_EFF_START or a scene-remove event
        /// replaces it and stays in effect for later calls until backHei resets it to 0.05.
        /// </summary>
        public float speed = 0.05F;

        protected override void init()
        {
            lose.GetComponent<UILabel>().alpha = 0;

            Dispatcher.getInstance().addEventListener(GlobalEvent.UI_INIT_OK, uiInitOKHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.SCENE_REMOVE, sceneRemoveHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.SCENE_REMOVE_LOSE, sceneRemoveLoseHandler);

            Dispatcher.getInstance().addEventListener(GlobalEvent.FY_EFF_START, setHei);
            Dispatcher.getInstance().addEventListener(GlobalEvent.FY_EFF_OVER, backHei);
        }

        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(GlobalEvent.UI_INIT_OK, uiInitOKHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SCENE_REMOVE, sceneRemoveHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SCENE_REMOVE_LOSE, sceneRemoveLoseHandler);

            Dispatcher.getInstance().removeEventListener(GlobalEvent.FY_EFF_START, setHei);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.FY_EFF_OVER, backHei);
        }

        //开启反转技能
        private void setHei(GEvent evt)
        {
            // evt.data is unboxed without a null check, so FY_EFF_START must carry a float.
            speed = (float)evt.data;
            this.danru(this.gameObject, 1, speed,0.5f);
        }
        //关闭反转技能
        private void backHei(GEvent evt)
        {
            speed = 0.05F;
            this.gameObject.GetComponent<UIPanel>().alpha = 0;
        }
        //ui初始化完成
        private void uiInitOKHandler(GEvent evt)
        {
            this.danchu(this.gameObject, 1,speed,0,danchuHandler);
        }

        private void danchuHandler(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.UI_SHOW_OK);
        }

        private void sceneRemoveHandler(GEvent evt)
        {
            // A null payload keeps the current speed; a non-null payload must be a boxed float for
            // the cast.
            if(evt.data != null)
            {
                speed = (float)evt.data;
            }
            this.danru(this.gameObject,1,speed,1F,danruHandler);
        }
        private void sceneRemoveLoseHandler(GEvent evt)
        {
            if (evt.data != null)
            {
                speed = (float)evt.data;
            }
            lose.GetComponent<UILabel>().alpha = 1;
            this.danru(this.gameObject, 1, speed, 1F);
            this.invoke(playSound, 1F);
            // SCENE_DELETE with true is sent after the delay of 5 set through invoke, whether or
            // not danru has finished.
            this.invoke(danruDeathHandler, 5);
        }

        private void playSound(GameObject obj)
        {
            CreatUI.getInstance().creatObj("sounds/loseSound", this.transform);
        }

        //淡入回调,说明可以开始新的关卡
        private void danruHandler(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_DELETE,false);
        }

        private void danruDeathHandler(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_DELETE, true);
        }
    }

}
