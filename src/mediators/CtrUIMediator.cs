/*
 * Lets the player view and rebind the game's control keys. Each binding is stored as a KeyCode
 * name string on the shared heroVO and also in PlayerPrefs under a matching key. Pressing a label
 * starts a capture: onPressHandler marks the slot pending, setKeyId arms it a tenth of a second
 * later, and gameUpdate then polls getKeyDownCode until a key goes down. same() then frees that
 * key from any other action before setKey stores it. showKeyName, same and setKey share one fixed
 * mapping from keyLabel index to heroVO field, and isExit blocks input while the panel slides in
 * on SHOW_CTR_UI or out via the exit button.
 */
using System;
using UnityEngine;
using Assets.scripts.ievent;
using Assets.scripts.global;
using Assets.scripts.model;
namespace Assets.scripts.mediators
{
    public class CtrUIMediator : GameBaseMediator
    {
        /// <summary>
        /// True while the panel is sliding in or out. Every press handler returns early while it is
        /// set, and the moveTo completion callbacks clear it.
        /// </summary>
        private bool isExit = false;
        public GameObject exitBtn;
        public GameObject hySetBtn;
        /// <summary>
        /// Label objects for the bindable actions, in a fixed index order: 0 moveL, 1 moveR, 2
        /// attack, 3 skill, 4 jump, 5 bag, 6 tf, 7 talk, 8 to 12 skill1 to skill5, 13 esc, 14 xlL,
        /// 15 xlR. showKeyName indexes 0 through 15 directly, so the array needs at least sixteen
        /// entries.
        /// </summary>
        public GameObject[] keyLabel;
        /// <summary>
        /// Capture state: -1 means idle, 100 means a label was pressed but capture is not armed
        /// yet, and 0 to 15 is the keyLabel index whose key is being captured. Both 100 and any
        /// index block further label presses, but only values from 0 to 99 make gameUpdate poll for
        /// keys.
        /// </summary>
        private int chooseKeyId = -1;
        /// <summary>
        /// Subscribes to SHOW_CTR_UI and hooks the exit button, the reset button and every key
        /// label to their press handlers. It then fills the labels with the current bindings.
        /// OnDestroy removes the subscription again.
        /// </summary>
        protected override void init()
        {
            Dispatcher.getInstance().addEventListener(GlobalEvent.SHOW_CTR_UI, showCtrHandler);
            UIEventListener.Get(exitBtn).onPress = exitOnPressHandler;
            UIEventListener.Get(hySetBtn).onPress = hySetBtnOnPressHandler;
            int cnt = keyLabel.Length;
            for (int i = 0; i < cnt; i++)
            {
                UIEventListener.Get(keyLabel[i]).onPress = onPressHandler;
            }
            showKeyName();
        }
        /// <summary>
        /// Removes the SHOW_CTR_UI listener added in init, so the dispatcher stops calling
        /// showCtrHandler on a destroyed panel.
        /// </summary>
        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SHOW_CTR_UI, showCtrHandler);
        }

        /// <summary>
        /// Starts capture for the pressed label. Only the down edge counts, and presses are ignored
        /// while the panel moves or while another capture is pending or armed.
        /// </summary>
        void onPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (chooseKeyId >= 0)
            {
                return;
            }
            if (isDown)
            {
                int cnt = keyLabel.Length;
                for (int i = 0; i < cnt; i++)
                {
                    if (keyLabel[i] == btn)
                    {
                        // Shows the localized "set" prompt in light gray as the waiting cue.
                        // getKeyDownCode later replaces it with the key name in white.
                        keyLabel[i].GetComponent<UILabel>().text = GamePorxy.getInstance().languageDic[GamePorxy.getInstance().languageId]["set"];
                        keyLabel[i].GetComponent<UILabel>().color = new Color(0.9f, 0.9f, 0.9f,1);
                        // The placeholder 100 blocks other label presses at once. Because it lies
                        // outside the 0 to 99 range that gameUpdate polls, the press that chose
                        // this label is not read as the new key.
                        chooseKeyId = 100;
                        // After 0.1 seconds, setKeyId replaces the placeholder with this label's
                        // real index, which arms key polling.
                        invoke(setKeyId,0.1f, btn);
                       
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the label object back to its keyLabel index and stores it as chooseKeyId. If
        /// the object is not in the array, the placeholder 100 stays.
        /// </summary>
        void setKeyId(GameObject obj)
        {
            int cnt = keyLabel.Length;
            for (int i = 0; i < cnt; i++)
            {
                if (keyLabel[i] == obj)
                {
                    
                        chooseKeyId = i;
                        return;
                   
                }
            }
        }
        /// <summary>
        /// Copies every binding from its matching _mr field on heroVO, saves all sixteen to
        /// PlayerPrefs and redraws the labels. It acts only on the down edge and is ignored while
        /// the panel is sliding.
        /// </summary>
        void hySetBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (isDown)
            {
                GamePorxy.getInstance().heroVO.key_moveL= GamePorxy.getInstance().heroVO.key_moveL_mr;
                GamePorxy.getInstance().heroVO.key_moveR= GamePorxy.getInstance().heroVO.key_moveR_mr;
                GamePorxy.getInstance().heroVO.key_xlL = GamePorxy.getInstance().heroVO.key_xlL_mr;
                GamePorxy.getInstance().heroVO.key_xlR = GamePorxy.getInstance().heroVO.key_xlR_mr;
                GamePorxy.getInstance().heroVO.key_attack = GamePorxy.getInstance().heroVO.key_attack_mr;
                GamePorxy.getInstance().heroVO.key_skill = GamePorxy.getInstance().heroVO.key_skill_mr;
                GamePorxy.getInstance().heroVO.key_jump = GamePorxy.getInstance().heroVO.key_jump_mr;
                GamePorxy.getInstance().heroVO.key_bag = GamePorxy.getInstance().heroVO.key_bag_mr;
                GamePorxy.getInstance().heroVO.key_tf = GamePorxy.getInstance().heroVO.key_tf_mr;
                GamePorxy.getInstance().heroVO.key_talk = GamePorxy.getInstance().heroVO.key_talk_mr;
                GamePorxy.getInstance().heroVO.key_skill1 = GamePorxy.getInstance().heroVO.key_skill1_mr;
                GamePorxy.getInstance().heroVO.key_skill2 = GamePorxy.getInstance().heroVO.key_skill2_mr;
                GamePorxy.getInstance().heroVO.key_skill3 = GamePorxy.getInstance().heroVO.key_skill3_mr;
                GamePorxy.getInstance().heroVO.key_skill4 = GamePorxy.getInstance().heroVO.key_skill4_mr;
                GamePorxy.getInstance().heroVO.key_skill5 = GamePorxy.getInstance().heroVO.key_skill5_mr;
                GamePorxy.getInstance().heroVO.key_esc = GamePorxy.getInstance().heroVO.key_esc_mr;
                // Each PlayerPrefs key is the heroVO field name, the same names that same() and
                // setKey write, so all three places must stay in step.
                PlayerPrefs.SetString("key_moveL", GamePorxy.getInstance().heroVO.key_moveL);
                PlayerPrefs.SetString("key_moveR", GamePorxy.getInstance().heroVO.key_moveR);
                PlayerPrefs.SetString("key_xlL", GamePorxy.getInstance().heroVO.key_xlL);
                PlayerPrefs.SetString("key_xlR", GamePorxy.getInstance().heroVO.key_xlR);
                PlayerPrefs.SetString("key_attack", GamePorxy.getInstance().heroVO.key_attack);
                PlayerPrefs.SetString("key_skill", GamePorxy.getInstance().heroVO.key_skill);
                PlayerPrefs.SetString("key_jump", GamePorxy.getInstance().heroVO.key_jump);
                PlayerPrefs.SetString("key_bag", GamePorxy.getInstance().heroVO.key_bag);
                PlayerPrefs.SetString("key_tf", GamePorxy.getInstance().heroVO.key_tf);
                PlayerPrefs.SetString("key_talk", GamePorxy.getInstance().heroVO.key_talk);
                PlayerPrefs.SetString("key_skill1", GamePorxy.getInstance().heroVO.key_skill1);
                PlayerPrefs.SetString("key_skill2", GamePorxy.getInstance().heroVO.key_skill2);
                PlayerPrefs.SetString("key_skill3", GamePorxy.getInstance().heroVO.key_skill3);
                PlayerPrefs.SetString("key_skill4", GamePorxy.getInstance().heroVO.key_skill4);
                PlayerPrefs.SetString("key_skill5", GamePorxy.getInstance().heroVO.key_skill5);
                PlayerPrefs.SetString("key_esc", GamePorxy.getInstance().heroVO.key_esc);
                // Redraws all labels so the restored bindings show at once.
                showKeyName();
            }
        }

        /// <summary>
        /// Writes each binding string into its label using the index mapping described on keyLabel.
        /// This label order, with attack at 2 and xlL and xlR at 14 and 15, differs from the field
        /// order used in the reset handler.
        /// </summary>
        void showKeyName()
        {
            keyLabel[0].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_moveL;
            keyLabel[1].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_moveR;
            keyLabel[2].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_attack;
            keyLabel[3].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill;
            keyLabel[4].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_jump;
            keyLabel[5].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_bag;
            keyLabel[6].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_tf;
            keyLabel[7].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_talk;
            keyLabel[8].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill1;
            keyLabel[9].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill2;
            keyLabel[10].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill3;
            keyLabel[11].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill4;
            keyLabel[12].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill5;
            keyLabel[13].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_esc;
            keyLabel[14].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_xlL;
            keyLabel[15].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_xlR;
        }


        /// <summary>
        /// Handles SHOW_CTR_UI by sliding the panel to the origin. isExit stays set until
        /// showOKHandler runs, so no button reacts mid-slide.
        /// </summary>
        void showCtrHandler(GEvent evt)
        {
            isExit = true;
            moveTo(gameObject, 0, 0, 30, showOKHandler);
              
        }
        /// <summary>
        /// Completion callback of the slide-in: it re-enables input and snaps localPosition to
        /// exactly zero.
        /// </summary>
        void showOKHandler(GameObject obj)
        {
            isExit = false;
            transform.localPosition = new Vector3(0, 0, 0);
        }
        /// <summary>
        /// Exit button: on the down edge it dispatches SHOW_START_UI and slides this panel to x
        /// 1920. Input stays locked until exitOKHandler clears isExit.
        /// </summary>
        void exitOnPressHandler(GameObject btn, bool isDown)
        {
            if (isExit)
            {
                return;
            }
            if (isDown)
            {
                isExit = true;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SHOW_START_UI);
                moveTo(gameObject, 1920, 0, 30, exitOKHandler);
            }
        }

        /// <summary>
        /// Completion callback of the slide-out. It only unlocks input and leaves the panel at x
        /// 1920.
        /// </summary>
        void exitOKHandler(GameObject obj)
        {
            isExit = false;
        }
        /// <summary>
        /// Polls for a new key only while a real label index is armed, since idle (-1) and the
        /// pending placeholder (100) both fall outside the 0 to 99 test. The returned KeyCode is
        /// not used here.
        /// </summary>
        protected override void gameUpdate()
        {
            if (chooseKeyId >= 0 && chooseKeyId < 100)
            {
                getKeyDownCode();
            }
        }

        /// <summary>
        /// Finds the first KeyCode, in enum order, that went down this frame and binds it to the
        /// armed slot. anyKeyDown is checked first, so the full enum scan runs only on frames with
        /// a fresh press. When nothing was pressed it returns 0, which is KeyCode.None.
        /// </summary>
        public KeyCode getKeyDownCode()
        {
            if (Input.anyKeyDown)
            {

                // Enum.GetValues covers keyboard keys, mouse buttons and joystick buttons alike,
                // so any of them can become a binding. The stored value is the enum name, such as
                // "Space" for KeyCode.Space.
                foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKeyDown(kcode))
                    {
                        // same must run before setKey because it clears whichever other action
                        // already holds this key. Example: with jump bound to "Space" and slot 0
                        // armed, pressing Space sets jump to "--" and saves it, then setKey gives
                        // moveL "Space".
                        same(kcode.ToString());
                        setKey(kcode.ToString());

                        // The label shows the new key name and turns white again. Resetting
                        // chooseKeyId to -1 ends capture, so later presses reach onPressHandler
                        // again.
                        keyLabel[chooseKeyId].GetComponent<UILabel>().text = kcode.ToString();
                        keyLabel[chooseKeyId].GetComponent<UILabel>().color = new Color(1, 1, 1, 1);
                        chooseKeyId = -1;
                        return kcode;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Unbinds the first action, in this check order, whose binding equals str: it sets that
        /// action to "--", updates its label and saves it. Only one match is cleared because each
        /// branch returns. If the match is the slot being rebound, setKey overwrites the "--" right
        /// after.
        /// </summary>
        void same(string str)
        {
            if (GamePorxy.getInstance().heroVO.key_moveL == str)
            {
                GamePorxy.getInstance().heroVO.key_moveL = "--";
                keyLabel[0].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_moveL;
                PlayerPrefs.SetString("key_moveL", GamePorxy.getInstance().heroVO.key_moveL);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_moveR == str)
            {
                GamePorxy.getInstance().heroVO.key_moveR = "--";
                keyLabel[1].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_moveR;
                PlayerPrefs.SetString("key_moveR", GamePorxy.getInstance().heroVO.key_moveR);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_attack == str)
            {
                GamePorxy.getInstance().heroVO.key_attack = "--";
                keyLabel[2].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_attack;
                PlayerPrefs.SetString("key_attack", GamePorxy.getInstance().heroVO.key_attack);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_skill == str)
            {
                GamePorxy.getInstance().heroVO.key_skill = "--";
                keyLabel[3].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill;
                PlayerPrefs.SetString("key_skill", GamePorxy.getInstance().heroVO.key_skill);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_jump == str)
            {
                GamePorxy.getInstance().heroVO.key_jump = "--";
                keyLabel[4].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_jump;
                PlayerPrefs.SetString("key_jump", GamePorxy.getInstance().heroVO.key_jump);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_bag == str)
            {
                GamePorxy.getInstance().heroVO.key_bag = "--";
                keyLabel[5].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_bag;
                PlayerPrefs.SetString("key_bag", GamePorxy.getInstance().heroVO.key_bag);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_tf == str)
            {
                GamePorxy.getInstance().heroVO.key_tf = "--";
                keyLabel[6].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_tf;
                PlayerPrefs.SetString("key_tf", GamePorxy.getInstance().heroVO.key_tf);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_talk == str)
            {
                GamePorxy.getInstance().heroVO.key_talk = "--";
                keyLabel[7].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_talk;
                PlayerPrefs.SetString("key_talk", GamePorxy.getInstance().heroVO.key_talk);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_skill1 == str)
            {
                GamePorxy.getInstance().heroVO.key_skill1 = "--";
                keyLabel[8].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill1;
                PlayerPrefs.SetString("key_skill1", GamePorxy.getInstance().heroVO.key_skill1);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_skill2 == str)
            {
                GamePorxy.getInstance().heroVO.key_skill2 = "--";
                keyLabel[9].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill2;
                PlayerPrefs.SetString("key_skill2", GamePorxy.getInstance().heroVO.key_skill2);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_skill3 == str)
            {
                GamePorxy.getInstance().heroVO.key_skill3 = "--";
                keyLabel[10].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill3;
                PlayerPrefs.SetString("key_skill3", GamePorxy.getInstance().heroVO.key_skill3);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_skill4 == str)
            {
                GamePorxy.getInstance().heroVO.key_skill4 = "--";
                keyLabel[11].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill4;
                PlayerPrefs.SetString("key_skill4", GamePorxy.getInstance().heroVO.key_skill4);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_skill5 == str)
            {
                GamePorxy.getInstance().heroVO.key_skill5 = "--";
                keyLabel[12].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_skill5;
                PlayerPrefs.SetString("key_skill5", GamePorxy.getInstance().heroVO.key_skill5);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_esc == str)
            {
                GamePorxy.getInstance().heroVO.key_esc = "--";
                keyLabel[13].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_esc;
                PlayerPrefs.SetString("key_esc", GamePorxy.getInstance().heroVO.key_esc);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_xlL == str)
            {
                GamePorxy.getInstance().heroVO.key_xlL = "--";
                keyLabel[14].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_xlL;
                PlayerPrefs.SetString("key_xlL", GamePorxy.getInstance().heroVO.key_xlL);
                return;
            }
            if (GamePorxy.getInstance().heroVO.key_xlR == str)
            {
                GamePorxy.getInstance().heroVO.key_xlR = "--";
                keyLabel[15].GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.key_xlR;
                PlayerPrefs.SetString("key_xlR", GamePorxy.getInstance().heroVO.key_xlR);
                return;
            }
        }

        /// <summary>
        /// Stores str in the heroVO field for the armed keyLabel index and saves it under the same
        /// PlayerPrefs key. An index outside 0 to 15 matches no case and changes nothing. The label
        /// itself is updated by getKeyDownCode, not here.
        /// </summary>
        void setKey(string str)
        {
            switch (chooseKeyId)
            {
                case 0:
                  GamePorxy.getInstance().heroVO.key_moveL= str;
                  PlayerPrefs.SetString("key_moveL", GamePorxy.getInstance().heroVO.key_moveL);
                    break;
                case 1:
                    GamePorxy.getInstance().heroVO.key_moveR = str;
                    PlayerPrefs.SetString("key_moveR", GamePorxy.getInstance().heroVO.key_moveR);
                    break;
                case 2:
                    GamePorxy.getInstance().heroVO.key_attack = str;
                    PlayerPrefs.SetString("key_attack", GamePorxy.getInstance().heroVO.key_attack);
                    break;
                case 3:
                    GamePorxy.getInstance().heroVO.key_skill = str;
                    PlayerPrefs.SetString("key_skill", GamePorxy.getInstance().heroVO.key_skill);
                    break;
                case 4:
                    GamePorxy.getInstance().heroVO.key_jump = str;
                    PlayerPrefs.SetString("key_jump", GamePorxy.getInstance().heroVO.key_jump);
                    break;
                case 5:
                    GamePorxy.getInstance().heroVO.key_bag = str;
                    PlayerPrefs.SetString("key_bag", GamePorxy.getInstance().heroVO.key_bag);
                    break;
                case 6:
                    GamePorxy.getInstance().heroVO.key_tf = str;
                    PlayerPrefs.SetString("key_tf", GamePorxy.getInstance().heroVO.key_tf);
                    break;
                case 7:
                    GamePorxy.getInstance().heroVO.key_talk = str;
                    PlayerPrefs.SetString("key_talk", GamePorxy.getInstance().heroVO.key_talk);
                    break;
                case 8:
                    GamePorxy.getInstance().heroVO.key_skill1 = str;
                    PlayerPrefs.SetString("key_skill1", GamePorxy.getInstance().heroVO.key_skill1);
                    break;
                case 9:
                    GamePorxy.getInstance().heroVO.key_skill2 = str;
                    PlayerPrefs.SetString("key_skill2", GamePorxy.getInstance().heroVO.key_skill2);
                    break;
                case 10:
                    GamePorxy.getInstance().heroVO.key_skill3 = str;
                    PlayerPrefs.SetString("key_skill3", GamePorxy.getInstance().heroVO.key_skill3);
                    break;
                case 11:
                    GamePorxy.getInstance().heroVO.key_skill4 = str;
                    PlayerPrefs.SetString("key_skill4", GamePorxy.getInstance().heroVO.key_skill4);
                    break;
                case 12:
                    GamePorxy.getInstance().heroVO.key_skill5 = str;
                    PlayerPrefs.SetString("key_skill5", GamePorxy.getInstance().heroVO.key_skill5);
                    break;
                case 13:
                    GamePorxy.getInstance().heroVO.key_esc = str;
                    PlayerPrefs.SetString("key_esc", GamePorxy.getInstance().heroVO.key_esc);
                    break;
                case 14:
                    GamePorxy.getInstance().heroVO.key_xlL = str;
                    PlayerPrefs.SetString("key_xlL", GamePorxy.getInstance().heroVO.key_xlL);
                    break;
                case 15:
                    GamePorxy.getInstance().heroVO.key_xlR = str;
                    PlayerPrefs.SetString("key_xlR", GamePorxy.getInstance().heroVO.key_xlR);
                    break;
            }
        }
    }
    
    
    

}
