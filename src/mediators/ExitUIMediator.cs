/*
 * Runs a menu screen with a back button, a return-to-start button, a quit button, a sound on/off
 * switch, and buttons that hand over to the skill and equipment screens. isExit is set while a
 * confirmation panel from ui/okPanel is open and makes every button handler return early; the
 * panel's ok or cancel callback clears it. The skill and item buttons first slide this screen to y
 * 1080 and open the other screen from that slide's callback. Every path that leaves the menu sets
 * Time.timeScale back to 1.
 */
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.control;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using UnityEngine.SceneManagement;

namespace Assets.scripts.mediators
{
    /// <summary>
    /// 退出UIMediator
    /// </summary>
    public class ExitUIMediator : GameBaseMediator
    {
        public GameObject backBtn;
        public GameObject mainBtn;
        public GameObject exitBtn;

        public GameObject gou;
        public GameObject gouOnTra;
        public GameObject gouOffTra;

        public GameObject skillBtn;
        public GameObject itemBtn;

        /// <summary>
        /// True from opening a confirmation panel until its ok or cancel callback runs. While it is
        /// true every button is ignored, so only one panel can be open at a time.
        /// </summary>
        bool isExit = false;

        protected override void init()
        {
            UIEventListener.Get(backBtn).onPress = backBtnOnPressHandler;
            UIEventListener.Get(mainBtn).onPress = mainBtnOnPressHandler;
            UIEventListener.Get(exitBtn).onPress = exitBtnOnPressHandler;
            UIEventListener.Get(gouOnTra).onPress = gouOnTraOnPressHandler;
            UIEventListener.Get(gouOffTra).onPress = gouOffTraOnPressHandler;
            UIEventListener.Get(skillBtn).onPress = skillBtnOnPressHandler;
            UIEventListener.Get(itemBtn).onPress = itemBtnOnPressHandler;

            // Applies the stored sound setting at startup, so AudioListener.volume matches isSound
            // before the switch is touched.
            this.showSoundGou();
        }

        public  void OnDestroy()
        {
        }

        private void skillBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (isDown)
            {
                this.moveTo(this.gameObject, 0, 1080, 20,back1Handler);
            }
        }
        private void itemBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (isDown)
            {
                this.moveTo(this.gameObject, 0, 1080, 20, back2Handler);
            }
        }

        /// <summary>
        /// Runs once the slide-out finishes. It reaches the skill screen through the static
        /// HeroControl.skillPanel and refreshes its points before sliding it in.
        /// </summary>
        private void back1Handler(GameObject obj)
        {
           HeroControl.skillPanel.GetComponent<SkillUIMediator>().showPoint();
           HeroControl.skillPanel.GetComponent<SkillUIMediator>().showMove();
        }
        /// <summary>
        /// Refreshes slots and stats before sliding the equipment screen in. showEquip also sets
        /// the eNum count that the equipment press handler depends on.
        /// </summary>
        private void back2Handler(GameObject obj)
        {
            HeroControl.equipPanel.GetComponent<EquipUIMediator>().showEquip();
            HeroControl.equipPanel.GetComponent<EquipUIMediator>().showMsg();
            HeroControl.equipPanel.GetComponent<EquipUIMediator>().showMove();
        }

        public void showMove()
        {
            this.moveTo(this.gameObject, 0, 0);
        }

        protected override void gameUpdate()
        {
            
        }

        private void gouOnTraOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (isDown)
            {
                GamePorxy.getInstance().setOpenSound(true);
                this.showSoundGou();
            }
        }
        private void gouOffTraOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (isDown)
            {
                GamePorxy.getInstance().setOpenSound(false);
                this.showSoundGou();
            }
        }

        /// <summary>
        /// Only isSound equal to 1 counts as on. Any other value moves gou to the off marker and
        /// sets global volume to 0.
        /// </summary>
        private void showSoundGou()
        {
            if(GamePorxy.getInstance().isSound == 1)
            {
                gou.transform.localPosition = gouOnTra.transform.localPosition;
                AudioListener.volume = 1;
            }
            else
            {
                gou.transform.localPosition = gouOffTra.transform.localPosition;
                AudioListener.volume = 0;
            }
        }

        private void backBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }

            if (isDown)
            {
                this.moveTo(this.gameObject, 0, 1080, 20, backHandler);

            }
        }

        private void backHandler(GameObject obj)
        {
            Time.timeScale = 1;
        }

        private void mainBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }

            if (isDown)
            {
                isExit = true;
                // Opens a confirmation panel under UI Root/Camera; okMainHandler runs on confirm
                // and exitMainHandler on cancel.
                CreatUI.getInstance().creatPanel("ui/okPanel", "UI Root/Camera")
                    .GetComponent<OKUIMediator>().setMsg(GamePorxy.getInstance().getLanguage()["ui_okMsg1"], okMainHandler, exitMainHandler);
            }
        }

        /// <summary>
        /// Time.timeScale is global and persists across scene loads, so it is reset before the
        /// start scene loads.
        /// </summary>
        private void okMainHandler(object obj)
        {
            isExit = false;
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync("start");
        }

        /// <summary>
        /// Cancel callback shared by both confirmation panels; it only re-enables the menu buttons.
        /// </summary>
        private void exitMainHandler(object obj)
        {
            isExit = false;
        }

        private void exitBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (isDown)
            {
                isExit = true;
                // Uses the same ui_okMsg1 text and cancel callback as the return-to-start prompt;
                // only the confirm callback differs.
                CreatUI.getInstance().creatPanel("ui/okPanel", "UI Root/Camera")
                    .GetComponent<OKUIMediator>().setMsg(GamePorxy.getInstance().getLanguage()["ui_okMsg1"], okOutHandler, exitMainHandler);
            }
        }

        private void okOutHandler(object obj)
        {
            isExit = false;
            Time.timeScale = 1;
            // Application.Quit does nothing in the editor, so the menu stays there with isExit
            // already cleared.
            Application.Quit();
        }
    }
}
