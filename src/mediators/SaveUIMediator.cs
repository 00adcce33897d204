/*
 * Drives a four-slot save-selection panel in which each slot shows either a new-game button or
 * start and delete buttons with place and point labels. The choice depends on whether a per-slot
 * datetime string exists in PlayerPrefs. Pressing new or start makes that slot the proxy's roleId,
 * runs the proxy's data setup calls, records whether the game is new and dispatches SCENE_REMOVE.
 * A later SCENE_DELETE event then loads either the startCG scene or the current map scene. Delete
 * opens a confirmation panel whose OK callback removes the slot's data and redraws the slots, and
 * the isExit flag gates every button press.
 */
using Assets.scripts.global;
using Assets.scripts.ievent;
using Assets.scripts.model;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.scripts.mediators
{
    public class SaveUIMediator : GameBaseMediator
    {
        /// <summary>
        /// Each of these arrays is indexed by slot number 0 to 3, and init and initUI read indices
        /// 0 to 3, so each needs at least four entries.
        /// </summary>
        public GameObject[] startBtnArr;
        public GameObject[] deleteBtnArr;
        public GameObject[] newBtnArr;

        public GameObject[] startBtnLabelArr;
        public GameObject[] deleteBtnLabelArr;
        public GameObject[] newBtnLabelArr;

        public GameObject[] paceLabelArr;
        public GameObject[] chaosLabelArr;
        public GameObject[] noSaveLabelArr;

        public GameObject[] chaosPicArr;

        /// <summary>
        /// Starts true, so every button press is ignored until the move started by SHOW_SAVE_UI
        /// completes in showOKHandler.
        /// </summary>
        private Boolean isExit = true;
        //true为新游戏，false为继续游戏
        private Boolean isNew = true;
        protected override void init()
        {
            // All three kinds of button share one handler each, which finds the slot by comparing
            // the pressed object against its array.
            for (int i = 0; i < 4; i++)
            {
                UIEventListener.Get(newBtnArr[i]).onPress = this.newBtnOnPressHandler;
                UIEventListener.Get(startBtnArr[i]).onPress = this.startBtnOnPressHandler;
                UIEventListener.Get(deleteBtnArr[i]).onPress = this.deleteBtnOnPressHandler;
            }
            this.initUI();

            // These listeners are removed in OnDestroy using the same delegates.
            Dispatcher.getInstance().addEventListener(GlobalEvent.SHOW_SAVE_UI, this.showSaveHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.SCENE_DELETE, this.deleteHandler);
        }
        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SHOW_SAVE_UI, this.showSaveHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SCENE_DELETE, this.deleteHandler);
        }
        private void showSaveHandler(GEvent evt)
        {
            this.isExit = true;
            // Presses stay blocked while this move runs; its callback clears isExit.
            this.moveTo(this.gameObject, 0, 0, 30, this.showOKHandler);
        }
        private void showOKHandler(GameObject obj)
        {
            this.isExit = false;
            // Snaps the panel to the origin once the move has finished.
            this.transform.localPosition = new Vector3(0, 0, 0);
        }
        private void initUI()
        {
            for (int i = 0; i < 4; i++)
            {
                // An empty string marks the slot as empty; for slot 2 the key is "id_2_datetime".
                // GetString returns an empty string when the key is missing.
                string datetime = PlayerPrefs.GetString("id_" + i + "_datetime");
                if (datetime == null || datetime == "")
                {
                    this.startBtnArr[i].GetComponent<UISprite>().alpha = 0;
                    this.deleteBtnArr[i].GetComponent<UISprite>().alpha = 0;
                    this.newBtnArr[i].GetComponent<UISprite>().alpha = 1;

                    this.startBtnLabelArr[i].GetComponent<UILabel>().alpha = 0;
                    this.deleteBtnLabelArr[i].GetComponent<UILabel>().alpha = 0;
                    this.newBtnLabelArr[i].GetComponent<UILabel>().alpha = 1;

                    this.paceLabelArr[i].GetComponent<UILabel>().alpha = 0;
                    this.chaosLabelArr[i].GetComponent<UILabel>().alpha = 0;
                    this.noSaveLabelArr[i].GetComponent<UILabel>().alpha = 1;

                    this.chaosPicArr[i].GetComponent<UISprite>().alpha = 0;
                }
                else
                {
                    this.startBtnArr[i].GetComponent<UISprite>().alpha = 1;
                    this.deleteBtnArr[i].GetComponent<UISprite>().alpha = 1;
                    this.newBtnArr[i].GetComponent<UISprite>().alpha = 0;

                    this.startBtnLabelArr[i].GetComponent<UILabel>().alpha = 1;
                    this.deleteBtnLabelArr[i].GetComponent<UILabel>().alpha = 1;
                    this.newBtnLabelArr[i].GetComponent<UILabel>().alpha = 0;

                    this.paceLabelArr[i].GetComponent<UILabel>().alpha = 1;
                    this.chaosLabelArr[i].GetComponent<UILabel>().alpha =1;
                    this.noSaveLabelArr[i].GetComponent<UILabel>().alpha = 0;

                    this.chaosPicArr[i].GetComponent<UISprite>().alpha = 1;

                    // GetInt returns 0 for a missing key, so the language lookup below would use
                    // "sceneName0".
                    int tempMapId = PlayerPrefs.GetInt("id_" + i + "_mapId");
                    // Builds the language key from the saved map id, so map id 3 reads the entry
                    // "sceneName3".
                    paceLabelArr[i].GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()["sceneName" + tempMapId];
                    chaosLabelArr[i].GetComponent<UILabel>().text = "" + PlayerPrefs.GetInt("id_" + i + "_point");
                }
            }

        }
        /// <summary>
        /// Runs after SCENE_REMOVE has been handled elsewhere, and uses isNew as set by whichever
        /// new or start press happened last.
        /// </summary>
        private void deleteHandler(GEvent evt)
        {
            if (this.isNew)
            {
                SceneManager.LoadSceneAsync("startCG");
            }
            else
            {
                SceneManager.LoadSceneAsync("map" + GamePorxy.getInstance().mapId);
            }
        }
        private void newBtnOnPressHandler(GameObject btn, Boolean isDown)
        {
            if (this.isExit)
            {
                return;
            }
            if (isDown)
            {

                for (int i = 0; i < 4; i++)
                {
                    if (this.newBtnArr[i] == btn)
                    {
                        // The slot index becomes the proxy's roleId before the save and data setup
                        // calls below run.
                        GamePorxy.getInstance().roleId = i;

                        Int32 hour = System.DateTime.Now.Hour;
                        Int32 minute = System.DateTime.Now.Minute;
                        Int32 second = System.DateTime.Now.Second;
                        Int32 year = System.DateTime.Now.Year;
                        Int32 month = System.DateTime.Now.Month;
                        Int32 day = System.DateTime.Now.Day;
                        // Each part reads DateTime.Now separately and none is zero-padded, so hour
                        // 9, minute 5, second 7 gives "9:5:7" before the year/month/day part.
                        GamePorxy.getInstance().PlayerPrefsSetString("datetime", hour + ":" + minute + ":" + second + " " + year + "/" + month + "/" + day);


                        GamePorxy.getInstance().initEquipData();
                        GamePorxy.getInstance().initSkillData();
                        GamePorxy.getInstance().setMyData();
                        GamePorxy.getInstance().getMapData();
                        GamePorxy.getInstance().initGameData();//初始化剧本
                        // Marks the game as new, so deleteHandler will load the startCG scene.
                        this.isNew = true;
                        // Blocks further presses once a slot has been chosen.
                        this.isExit = true;
                        // No scene is loaded here; loading waits for the SCENE_DELETE event.
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_REMOVE);
                        return;
                    }
                }
               
            }
        }
        private void startBtnOnPressHandler(GameObject btn, Boolean isDown)
        {
            if (this.isExit)
            {
                return;
            }
            if (isDown)
            {

                for (int i = 0; i < 4; i++)
                {
                    if (this.startBtnArr[i] == btn)
                    {
                        GamePorxy.getInstance().roleId = i;

                        GamePorxy.getInstance().initEquipData();
                        GamePorxy.getInstance().initSkillData();
                        GamePorxy.getInstance().setMyData();
                        GamePorxy.getInstance().getMapData();
                        GamePorxy.getInstance().initGameData();//初始化剧本
                        // Marks the game as continued, so deleteHandler loads "map" plus the
                        // proxy's mapId, for example "map3".
                        this.isNew = false;
                        this.isExit = true;
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_REMOVE);
                        return;
                    }
                }
               
            }
        }
        private void deleteBtnOnPressHandler(GameObject btn, Boolean isDown)
        {
            if (this.isExit)
            {
                return;
            }
            if (isDown)
            {

                for (int i = 0; i < 4; i++)
                {
                    if (this.deleteBtnArr[i] == btn)
                    {
                        // The confirmation panel is created under "UI Root/Camera", and the slot
                        // index i is passed through setMsg as the id for both callbacks.
                        OKUIMediator ok = CreatUI.getInstance().creatPanel("ui/okPanel", "UI Root/Camera").GetComponent<OKUIMediator>();
                        ok.setMsg(GamePorxy.getInstance().getLanguage()["ui_okMsg2"], this.okHandler, this.exitHandler, i);
                        // Presses stay blocked until the confirmation calls okHandler or
                        // exitHandler.
                        this.isExit = true;
                        return;
                    }
                }
                
            }
        }
        /// <summary>
        /// The id arrives as an object and is unboxed to the slot's int index.
        /// </summary>
        private void okHandler(object id)
        {

            this.isExit = false;
            GamePorxy.getInstance().deleteRole((int)id);
            // Redraws the slots so the deleted slot shows its new-game button again.
            this.initUI();
        }
        private void exitHandler(object id)
        {
            // Cancelling only re-enables the buttons and leaves the save untouched.
            this.isExit = false;
        }
        /// <summary>
        /// The panel does no per-frame work.
        /// </summary>
        protected override void gameUpdate()
        {
        }
    }
}
