/*
 * Turns the player's keyboard input into dispatcher events for the hero, and opens the menu panels
 * that pause play. init creates four shared panels once. It also subscribes to two global events,
 * which switch input handling on and off through isCtr; OnDestroy removes those subscriptions. On
 * each gameUpdate that passes several guards, keyDownCtr compares the name of each newly pressed
 * key with the bindings stored in heroVO and sends an action event or opens a panel. keyUpCtr then
 * uses per-action hold counters to notice when a held key has been let go, and dispatches the
 * matching end event.
 */
using System;
using Assets.scripts.ievent;
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.mediators;
using Assets.scripts.@global;

namespace Assets.scripts.control
{
    class HeroControl : GameBaseMediator
    {
        /// <summary>
        /// Static, so every instance shares one set of panels. init builds a panel only when its
        /// field is null or points to a destroyed object, because Unity's truth test on an object
        /// is false in both cases.
        /// </summary>
        public static GameObject skillPanel;
        public static GameObject equipPanel;
        public static GameObject mainPanel;
        public static GameObject exitPanel;
        /// <summary>
        /// Gates all input in gameUpdate: UI_SHOW_OK sets it to true and SCENE_REMOVE sets it to
        /// false, so keys are ignored until the loaded UI reports it is ready.
        /// </summary>
        public bool isCtr = false;
        //左右计数
        private int leftNum = 0;
        /// <summary>
        /// Each counter holds how many gameUpdate passes in a row its action key has been seen
        /// held, with zero meaning not held. keyUpCtr raises the matching *_OVER event when a
        /// positive counter stops growing.
        /// </summary>
        private int rightNum = 0;
        //左右外力计数
        private int xlLeftNum = 0;
        private int xlRightNum = 0;
        //技能计数
        public int skillNum = 0;
        private int jumpNum = 0;
        //初始化函数
        protected override void  init()
        {
            //单例模式的UI面板添加
            if (!skillPanel)
            {
                // CreatUI receives the panel's resource path and its parent path under the UI
                // root. The skill, equipment and exit panels start at local y 1080 while the main
                // panel sits at the origin, and keyDownCtr later calls the show methods of the
                // first three.
                skillPanel = CreatUI.getInstance().creatPanel("ui/skillPanel", "UI Root/Camera");
                skillPanel.transform.localPosition = new Vector3(0, 1080, 0);
            }
            if (!equipPanel)
            {
                equipPanel = CreatUI.getInstance().creatPanel("ui/equiplPanel", "UI Root/Camera");
                equipPanel.transform.localPosition = new Vector3(0, 1080, 0);
            }
            if (!mainPanel)
            {
                mainPanel = CreatUI.getInstance().creatPanel("ui/mainPanel", "UI Root/Camera");
                mainPanel.transform.localPosition = new Vector3(0, 0, 0);
            }

            if (!exitPanel)
            {
                exitPanel = CreatUI.getInstance().creatPanel("ui/exitPanel", "UI Root/Camera");
                exitPanel.transform.localPosition = new Vector3(0, 1080, 0);
            }
            // The two handlers are registered on every init, even when the panels already exist.
            // OnDestroy removes exactly these two, so the pair must stay in step.
            Dispatcher.getInstance().addEventListener(GlobalEvent.UI_SHOW_OK, showOKHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.SCENE_REMOVE, sceneRemoveHandler);
        }

     //移除函数
     //移除UI玩家
     public void OnDestroy()
     {
            // Clearing the shared hero reference makes the null check in gameUpdate return early
            // from then on.
            GamePorxy.getInstance().myHero = null;
         Dispatcher.getInstance().removeEventListener(GlobalEvent.UI_SHOW_OK, showOKHandler);
         Dispatcher.getInstance().removeEventListener(GlobalEvent.SCENE_REMOVE, sceneRemoveHandler);
     }
        //事件响应
     //响应动态加载UI素材完毕事件
     private void showOKHandler(GEvent evt)
     {
         isCtr = true;
     }

     //响应场景消亡事件
     private void sceneRemoveHandler(GEvent evt)
     {
         isCtr = false;
     }
        //帧更新
        protected override void gameUpdate()
        {
            // Input is skipped while isCtr is false, while the shared hero is missing, and while
            // its ActionMediator reports it dead.
            if(!isCtr){
                return;
            }
            if (GamePorxy.getInstance().myHero == null)
            {
                return;
            }
            if (GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().isDead)
            {
                return;
            }
            // The panel-opening keys below pause play by setting timeScale to 0. While paused, the
            // cursor is shown and no key is read, so those keys cannot fire again until something
            // restores the time scale.
            if (Time.timeScale == 0)
            {
                Cursor.visible = true;
                return;
            }
            // The cursor is hidden during play. Key-down handling runs before the hold counters
            // are updated.
            Cursor.visible = false;
            keyDownCtr();
            // keyUpCtr runs only when every guard passes. A key released while paused or while
            // input is off therefore has its end event sent on the first later pass that reaches
            // this call.
            keyUpCtr();
            
        }
        //按键响应函数
        //按键按下
        private void keyDownCtr()
        {
            // anyKeyDown is true only in the frame a key goes down, so the scan over every KeyCode
            // value runs only in those frames.
            if (Input.anyKeyDown)
            {
                foreach (KeyCode kc in Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKeyDown(kc))
                    {
                        // heroVO stores bindings as KeyCode names. The enum name is compared with
                        // each binding in a fixed order, and only the first match is acted on for
                        // a given key.
                        string k = kc.ToString();
                        if (GamePorxy.getInstance().heroVO.key_moveL == k)
                        {
                            // Each action event passes this object's transform as its event data.
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_moveR == k)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_xlL == k)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_XL, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_xlR == k)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_XL, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_attack == k)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_skill == k)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_jump == k)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_bag == k)
                        {
                            // break leaves the whole KeyCode scan, not just this branch, so any
                            // other key pressed in the same frame is skipped too. Because
                            // gameUpdate already returns when timeScale is 0, this guard only
                            // matters for a time scale between 0 and 1.
                            if (Time.timeScale < 1)
                            {
                                break;
                            }
                            CreatUI.getInstance().creatObj("sounds/openUISound", transform);
                            // After this pause, gameUpdate stops reading input from its next pass
                            // until the time scale is set back.
                            Time.timeScale = 0;
                            equipPanel.GetComponent<EquipUIMediator>().showEquip();
                            equipPanel.GetComponent<EquipUIMediator>().showMsg();
                            equipPanel.GetComponent<EquipUIMediator>().showMove();
                        }
                        else if (GamePorxy.getInstance().heroVO.key_tf == k)
                        {
                            if (Time.timeScale < 1)
                            {
                                break;
                            }
                            CreatUI.getInstance().creatObj("sounds/openUISound", transform);
                            Time.timeScale = 0;
                            // The same sound, pause and show sequence as the bag key, here applied
                            // to the skill panel.
                            skillPanel.GetComponent<SkillUIMediator>().showPoint();
                            skillPanel.GetComponent<SkillUIMediator>().showMove();
                        }
                        else if (GamePorxy.getInstance().heroVO.key_talk == k)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_TALK, this.transform);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_skill1 == k)
                        {
                            // A slot value of 0 means no skill is assigned; break then ends the
                            // key scan for this frame.
                            if (GamePorxy.getInstance().heroVO.saveSkillArr[0] == 0)
                            {
                                break;
                            }
                            // Slot values are one-based. ActionMediator receives the value minus
                            // one while the proxy keeps the stored value, so a slot holding 3
                            // gives useSkillId 2 on the mediator and 3 on the proxy.
                            GetComponent<ActionMediator>().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[0] - 1;
                            GamePorxy.getInstance().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[0];
                            // CHANGE_SKILL carries no event data and is sent only after both ids
                            // are set.
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_SKILL);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_skill2 == k)
                        {
                            // Slots two to five repeat the slot-one steps on indexes 1 to 4 of
                            // saveSkillArr.
                            if (GamePorxy.getInstance().heroVO.saveSkillArr[1] == 0)
                            {
                                break;
                            }
                            GetComponent<ActionMediator>().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[1] - 1;
                            GamePorxy.getInstance().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[1];
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_SKILL);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_skill3 == k)
                        {
                            if (GamePorxy.getInstance().heroVO.saveSkillArr[2] == 0)
                            {
                                break;
                            }
                            GetComponent<ActionMediator>().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[2] - 1;
                            GamePorxy.getInstance().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[2];
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_SKILL);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_skill4 == k)
                        {
                            if (GamePorxy.getInstance().heroVO.saveSkillArr[3] == 0)
                            {
                                break;
                            }
                            GetComponent<ActionMediator>().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[3] - 1;
                            GamePorxy.getInstance().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[3];
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_SKILL);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_skill5 == k)
                        {
                            if (GamePorxy.getInstance().heroVO.saveSkillArr[4] == 0)
                            {
                                break;
                            }
                            GetComponent<ActionMediator>().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[4] - 1;
                            GamePorxy.getInstance().useSkillId = GamePorxy.getInstance().heroVO.saveSkillArr[4];
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_SKILL);
                        }
                        else if (GamePorxy.getInstance().heroVO.key_esc == k)
                        {
                            if (Time.timeScale < 1)
                            {
                                break;
                            }
                            CreatUI.getInstance().creatObj("sounds/openUISound", transform);
                            Time.timeScale = 0;
                            // Escape follows the same pause-then-show sequence for the exit panel,
                            // without the extra detail calls made for the other panels.
                            exitPanel.GetComponent<ExitUIMediator>().showMove();
                        }
                    }
                }
            }
        }
        //按键弹起
        private void keyUpCtr()
        {
            // Working copies of the counters. Each held key that matches a binding adds one, so a
            // copy equals its counter exactly when no key for that action is down on this pass.
            int tl = leftNum;
            int tr = rightNum;
            int txl = xlLeftNum;
            int txr = xlRightNum;
            int tSk = skillNum;
            int tj = jumpNum;
            // Input.anyKey is true for as long as any key is held. When nothing is held, every
            // copy stays equal to its counter.
            if (Input.anyKey)
            {
                foreach (KeyCode kc in Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKey(kc))
                    {
                        string k = kc.ToString();
                        
                        // Only the move, xl, skill and jump bindings are counted, so attack, talk,
                        // bag and the remaining bindings have no end event.
                        if (GamePorxy.getInstance().heroVO.key_moveL == k)
                        {
                            tl++;
                        }
                        else if (GamePorxy.getInstance().heroVO.key_moveR == k)
                        {
                            tr++;
                        }
                        else if (GamePorxy.getInstance().heroVO.key_xlL == k)
                        {
                            txl++;
                        }
                        else if (GamePorxy.getInstance().heroVO.key_xlR == k)
                        {
                            txr++;
                        }
                        else if (GamePorxy.getInstance().heroVO.key_skill == k)
                        {
                            tSk++;
                        }
                        else if (GamePorxy.getInstance().heroVO.key_jump == k)
                        {
                            tj++;
                        }
                    }
                }
            }
            // Example: holding left for three passes takes leftNum to 1, 2 and 3. On the first
            // pass with the key up, tl stays at 3, so leftNum resets to 0 and CTR_LEFT_OVER is
            // sent once. If the key was never pressed, both values are 0 and the leftNum > 0 test
            // keeps the event from firing.
            if (tl == leftNum && leftNum > 0)
            {
                leftNum = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, this.transform);
            }
            else
            {
                leftNum = tl;
            }
            if (tr == rightNum && rightNum > 0)
            {
                rightNum = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, this.transform);
            }
            else
            {
                rightNum = tr;
            }
            if (txl == xlLeftNum && xlLeftNum > 0)
            {
                xlLeftNum = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_XL_OVER, this.transform);
            }
            else
            {
                xlLeftNum = txl;
            }
            if (txr == xlRightNum && xlRightNum > 0)
            {
                xlRightNum = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_XL_OVER, this.transform);
            }
            else
            {
                xlRightNum = txr;
            }
            if (tSk == skillNum && skillNum > 0)
            {
                skillNum = 0;
                // Pairs with the CTR_SKILL_START that keyDownCtr sends when the skill key goes
                // down.
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, this.transform);
            }
            else
            {
                skillNum = tSk;
            }
            if (tj == jumpNum && jumpNum > 0)
            {
                jumpNum = 0;
                // Jump end is detected the same way, one pass after the jump key is first seen up.
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, this.transform);
            }
            else
            {
                jumpNum = tj;
            }
        }
    }
}
