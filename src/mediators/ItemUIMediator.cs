/*
 * Shows a panel for one item id with its name and equip sprite, and freezes scaled time with
 * Time.timeScale 0. The button runs danchu, and removeHandler then restores time scale and
 * destroys the panel. isOver blocks a second close from starting.
 */
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.control;
using Assets.scripts.@global;

namespace Assets.scripts.mediators
{
    public class ItemUIMediator : GameBaseMediator
    {
        public GameObject label;
        public GameObject btn;
        public GameObject icon;
        bool isOver;

        protected override void init()
        {
            // Starts at alpha 0, so the panel appears only through setMsg.
            this.GetComponent<UIPanel>().alpha = 0;
            UIEventListener.Get(btn).onPress = exitBtnOnPressHandler;
        }

        public void OnDestroy()
        {
        }

        public void setMsg(int id)
        {
              
            this.danru(this.gameObject, 1, 0.2f,1f);
            Time.timeScale = 0;
            // Uses the same 1-based ui_wzName key and equip sprite name as the equipment screen,
            // so id 1 corresponds to slot index 0 there.
            label.GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()["ui_wzName" + id];
            icon.GetComponent<UISprite>().spriteName = "equip" + id;
        }

        private void exitBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isOver)
            {
                return;
            }
            isOver = true;

            if(isDown)
            {
                this.danchu(this.gameObject, 1, 0.2f, 0, removeHandler);
            }
        }

        private void removeHandler(GameObject obj)
        {
            Time.timeScale = 1;
            isOver = false;
            GameObject.Destroy(this.gameObject);
        }

        protected override void gameUpdate()
        {
           
        }
    }
}
