/*
 * Drives the equipment screen: 24 slots whose state is read from heroVO.equipFS, a capacity
 * heroVO.equipNum bought with heroVO.point, and a second tab of hero stats. showEquip redraws the
 * slots and counts the state-2 ones into eNum, and the press handler uses that count to enforce
 * capacity, so showEquip must run before slots can be pressed. Each change writes heroVO, saves
 * through saveEquipData, and dispatches CHANGE_HP, CHANGE_MP or CHANGE_CHAOS so listeners
 * redisplay those values.
 */
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.mediators
{
    /// <summary>
    /// 装备属性UI
    /// </summary>
    public class EquipUIMediator : GameBaseMediator
    {
        public GameObject equipBtn;
        public GameObject sxBtn;
        public GameObject equipPanel;
        public GameObject sxPanel;
        public GameObject exitBtn;

        public GameObject at;
        public GameObject hp;
        public GameObject mp;
        public GameObject bj;
        public GameObject xx;
        public GameObject bjxx;
        public GameObject hk;
        public GameObject bk;
        public GameObject dk;
        public GameObject lk;

        public GameObject chaosnum;
        public GameObject chaosat;
        public GameObject chaosbj;

        public GameObject[] equipArr;

        public GameObject lvup;
        public GameObject lvupLabel;

        public GameObject wzName;
        public GameObject wzMsg;
        public GameObject equipNum;
        public GameObject allTxt;
        public GameObject needTxt;
        /// <summary>
        /// Index of the slot last pressed, or -1. While it matches the hovered slot, hover does not
        /// rewrite that slot's sprite and text; leaving any slot resets it to -1.
        /// </summary>
        int clickNum = -1;

        /// <summary>
        /// Count of state-2 slots as of the last showEquip call; equipArrOnPressHandler compares it
        /// with equipNum before allowing another slot into state 2.
        /// </summary>
        int eNum;

        protected override void init()
        {
            UIEventListener.Get(exitBtn).onPress = exitBtnOnPressHandler;
            UIEventListener.Get(equipBtn).onPress = equipBtnOnPressHandler;
            UIEventListener.Get(sxBtn).onPress = sxBtnOnPressHandler;
            UIEventListener.Get(lvup).onPress = lvupOnPressHandler;
            // equipArr must hold at least 6 * 4 = 24 objects, or this loop throws.
            for (int i = 0; i < 6 * 4; i++)
            {
                UIEventListener.Get(equipArr[i]).onHover = equipArrOnHoverHandler;
                UIEventListener.Get(equipArr[i]).onPress = equipArrOnPressHandler;

            }

            // Opens on the equipment tab, with the stats panel at alpha 0 and the name and
            // description labels empty.
            equipPanel.GetComponent<UIPanel>().alpha = 1;
            sxPanel.GetComponent<UIPanel>().alpha = 0f;
            equipBtn.GetComponent<UISprite>().spriteName = "btn1";
            sxBtn.GetComponent<UISprite>().spriteName = "btn7";
            wzName.GetComponent<UILabel>().text = "";
            wzMsg.GetComponent<UILabel>().text = "";


        
        }

        public void OnDestroy()
        {
        }

        /// <summary>
        /// Redraws every slot from equipFS, recounts eNum from scratch, and updates the count
        /// label, the next upgrade cost and the point total.
        /// </summary>
        public void showEquip()
        {
            eNum = 0;
            for (int i = 0; i < 6 * 4; i++)
            {
                if(GamePorxy.getInstance().heroVO.equipFS[i] == 0)
                {
                    equipArr[i].GetComponent<UISprite>().spriteName = "equipKong"; 
                }
                else if(GamePorxy.getInstance().heroVO.equipFS[i] == 1)
                {
                    // Sprite names are 1-based, so slot index 0 uses equiphui1 here and equip1
                    // when in state 2.
                    equipArr[i].GetComponent<UISprite>().spriteName ="equiphui"+(i+1);
                }
                else if(GamePorxy.getInstance().heroVO.equipFS[i] == 2)
                {
                    equipArr[i].GetComponent<UISprite>().spriteName = "equip" + (i + 1);
                    eNum ++;
                }
            }
            equipNum.GetComponent<UILabel>().text = eNum +" / " +GamePorxy.getInstance().heroVO.equipNum;
            // At a capacity of 8 or more, the upgrade button and its label go to alpha 0 and the
            // cost reads MAX in grey.
            if(GamePorxy.getInstance().heroVO.equipNum >= 8)
            {
                lvup.GetComponent<UISprite>().alpha = 0;
                lvupLabel.GetComponent<UILabel>().alpha = 0;
                needTxt.GetComponent<UILabel>().text = "MAX";
                needTxt.GetComponent<UILabel>().color = new Color(0.5f,0.5f,0.5f,1);
            }
            else
            {
                // The next capacity step costs equipNum * 500. For example, equipNum 3 shows 1500,
                // and the text turns red when point is below 1500.
                needTxt.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.equipNum*500 + "";
                if(GamePorxy.getInstance().heroVO.equipNum * 500 > GamePorxy.getInstance().heroVO.point)
                {
                    needTxt.GetComponent<UILabel>().color = new Color(0.9f,0,0,1);
                }
                else
                {
                    needTxt.GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                }
            }
            allTxt.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.point + "";
        }
         
        /// <summary>
        /// A press toggles a slot between states 1 and 2, redrawing and saving after each toggle. A
        /// state-0 slot is not changed, but still reaches setMyData and the events below.
        /// </summary>
        private void equipArrOnPressHandler(GameObject btn ,bool isDown)
        {
            if (isDown)
            {
                for (int i = 0; i < 6 * 4; i++)
                {
                    if (btn == equipArr[i])
                    {
                        if(GamePorxy.getInstance().heroVO.equipFS[i] == 1)
                        {
                            // Moving a slot into state 2 is refused once eNum reaches equipNum,
                            // e.g. 4 in state 2 with capacity 4. The return also skips setMyData
                            // and both events.
                            if(eNum >= GamePorxy.getInstance().heroVO.equipNum)
                            {
                                return;
                            }
                            GamePorxy.getInstance().heroVO.equipFS[i] = 2;
                            showEquip();
                            GamePorxy.getInstance().saveEquipData();
                        }
                        else if(GamePorxy.getInstance().heroVO.equipFS[i] == 2)
                        {
                            GamePorxy.getInstance().heroVO.equipFS[i] = 1;
                            showEquip();
                            GamePorxy.getInstance().saveEquipData();
                        }
                        // setMyData runs for any matched slot that was not refused. clickNum then
                        // suppresses hover updates on this slot, and CHANGE_HP and CHANGE_MP ask
                        // listeners to redisplay hp and mp.
                        GamePorxy.getInstance().setMyData();
                        this.clickNum = i;
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_HP);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hovering over a non-zero slot shows its full sprite and the text under the 1-based keys
        /// ui_wzName and ui_wzMsg. Leaving restores the equiphui sprite for a state-1 slot and
        /// clears both labels.
        /// </summary>
        private void equipArrOnHoverHandler(GameObject btn, bool isOver)
        {
            if (isOver)
            {
                for (int i = 0; i < 6 * 4; i++)
                {
                    if (btn == equipArr[i])
                    {
                        if (GamePorxy.getInstance().heroVO.equipFS[i] > 0 && clickNum != i)
                        {
                            equipArr[i].GetComponent<UISprite>().spriteName = "equip" + (i + 1);
                            wzName.GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()["ui_wzName" + (i + 1)];
                            wzMsg.GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()["ui_wzMsg" + (i + 1)];
                        }
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 6 * 4; i++)
                {
                    if (btn == equipArr[i])
                    {
                        if (GamePorxy.getInstance().heroVO.equipFS[i] == 1)
                            equipArr[i].GetComponent<UISprite>().spriteName = "equiphui" + (i + 1);
                        break;
                    }
                }
                // This runs on every hover exit, even when btn matched no slot, so the next hover
                // over the pressed slot shows its text again.
                this.clickNum = -1;
                wzName.GetComponent<UILabel>().text = "";
                wzMsg.GetComponent<UILabel>().text = "";
            }
        }

        private void lvupOnPressHandler(GameObject btn, bool isDown)
        {
            if(isDown)
            {
                
                // The check and the deduction both use the old equipNum. For example, equipNum 3
                // with 2000 points pays 1500, leaving 500 points and capacity 4.
                if(GamePorxy.getInstance().heroVO.equipNum < 8 && GamePorxy.getInstance().heroVO.point >= GamePorxy.getInstance().heroVO.equipNum*500)
                {
                    GamePorxy.getInstance().heroVO.point -= GamePorxy.getInstance().heroVO.equipNum * 500;
                    GamePorxy.getInstance().heroVO.equipNum ++;
                    showEquip(); 
                    GamePorxy.getInstance().saveEquipData();
                    // Dispatched after saving, so chaos listeners react only to a completed
                    // capacity purchase.
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_CHAOS);
                }
            }
        }

        /// <summary>
        /// Copies the current heroVO stat fields into the stats labels, adding % to the percentage
        /// values. It is a snapshot, so sxBtnOnPressHandler calls it again whenever that tab opens.
        /// </summary>
        public void showMsg()
        {
            at.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.at + "";
            hp.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.maxHp + "";
            mp.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.maxMp + "";
            bj.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.bj + "%";
            xx.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.xx + "%";
            bjxx.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.bjxx + "%";

            hk.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.dfHuo + "%";
            bk.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.dfBing + "%";
            dk.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.dfDu + "%";
            lk.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.dfLei + "%";

            chaosnum.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.maxChaos + "";
            chaosat.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.chaosAdd + "";
            chaosbj.GetComponent<UILabel>().text = GamePorxy.getInstance().heroVO.chaosBJ + "%";
        }   

        protected override void gameUpdate()
        {
            
        }

        /// <summary>
        /// Tab switching only swaps panel alpha and button sprites; this code deactivates neither
        /// panel.
        /// </summary>
        private void equipBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isDown)
            {
                equipPanel.GetComponent<UIPanel>().alpha = 1f;
                sxPanel.GetComponent<UIPanel>().alpha = 0f;
                equipBtn.GetComponent<UISprite>().spriteName = "btn1";
                sxBtn.GetComponent<UISprite>().spriteName = "btn7";
            }
        }

        private void sxBtnOnPressHandler(GameObject btn, bool isDown)
        {

            if (isDown)
            {
                equipPanel.GetComponent<UIPanel>().alpha = 0f;
                sxPanel.GetComponent<UIPanel>().alpha = 1f;
                equipBtn.GetComponent<UISprite>().spriteName = "btn7";
                sxBtn.GetComponent<UISprite>().spriteName = "btn2";
                this.showMsg(); 
            }
           
        }
        /// <summary>
        /// moveTo slides this screen to y 1080 with the value 20, then backHandler sets
        /// Time.timeScale to 1 so scaled game time runs again.
        /// </summary>
        private void exitBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isDown)
            {
                this.moveTo(this.gameObject, 0, 1080, 20, backHandler);
            }
        }

        private void backHandler(GameObject obj)
        {
            Time.timeScale = 1;
        }

        /// <summary>
        /// Moves the screen back to the origin. ExitUIMediator calls showEquip and showMsg first,
        /// so the screen appears with fresh data.
        /// </summary>
        public void showMove()
        {
            this.moveTo(this.gameObject, 0, 0);
        }
    }
}
