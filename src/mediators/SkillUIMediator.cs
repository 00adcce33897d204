/*
 * Runs a skill panel with six branches, chosen by xiBtnArr and numbered 0 to 5 in nowXi. Choosing
 * a branch calls showSkillPic, which lights or greys the branch icons by learned level. It then
 * fills the name and description text, the next-level price and the equipped skill slots. Hovering
 * an icon shows that skill's text, and the level-up button spends hero points, raises the branch
 * level, saves and redraws. A CHANGE_SKILL event copies the ids held by the slot items back into
 * heroVO.saveSkillArr and saves them. The exit button slides the panel away and sets
 * Time.timeScale back to 1.
 */
using UnityEngine;
using Assets.scripts.ievent;
using Assets.scripts.model;
using Assets.scripts.@global;
using Assets.scripts.unitl;

namespace Assets.scripts.mediators
{
    public class SkillUIMediator : GameBaseMediator
    {
        public GameObject[] xiBtnArr;
        public GameObject[] skillPicArr;
        public GameObject[] useSkillArr;
        public GameObject exitBtn;

        public GameObject skillNameTxt;
        public GameObject skillMsgTxt;
        public GameObject allTxt;
        public GameObject needTxt;

        public GameObject lvup;
        public GameObject lvupLabel;

        /// <summary>
        /// Selected branch index; init shows branch 0 first.
        /// </summary>
        private int nowXi = 0;

        protected override void init()
        {
            int leng1 = xiBtnArr.Length;
            for (int i = 0; i < leng1; i++)
            {
                // NGUI press and hover callbacks. All buttons in an array share one handler, which
                // finds the sender by comparing it against the array.
                UIEventListener.Get(xiBtnArr[i]).onPress = xiBtnOnPressHandler;
            }
            int leng2 = skillPicArr.Length;
            for (int i = 0; i < leng2; i++)
            {
                UIEventListener.Get(skillPicArr[i]).onHover = skillPicHoverHandler;
            }
            UIEventListener.Get(exitBtn).onPress = exitBtnOnPressHandler;

            //lv up
            UIEventListener.Get(lvup).onPress = lvupBtnOnPressHandler;

            //UseSkill
            Dispatcher.getInstance().addEventListener(GlobalEvent.CHANGE_SKILL, changeSkillHandler);

            // Draws the first branch once every handler is in place.
            showSkillPic(nowXi);
        }

        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CHANGE_SKILL, changeSkillHandler);
        }

        private void changeSkillHandler(GEvent evt)
        {
            // Reads the skillId each slot item holds, which showUseSkill stored there;
            // saveSkillArr needs at least useSkillArr.Length entries.
            int len = useSkillArr.Length;
            for (int i = 0; i < len; i++)
            {
                GamePorxy.getInstance().heroVO.saveSkillArr[i] = useSkillArr[i].GetComponent<InventoryItem>().skillId;
            }
            GamePorxy.getInstance().saveSkillData();
        }

        //>>>lv up
        private void lvupBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isDown)
            {
                // The price of the next level sits at skillPriceDic[branch][current level]; with
                // too few points the press does nothing.
                if (GamePorxy.getInstance().skillPriceDic[nowXi][getSkillLv(nowXi)] > GamePorxy.getInstance().heroVO.point)
                {
                    return;
                }

                GamePorxy.getInstance().heroVO.point -= GamePorxy.getInstance().skillPriceDic[nowXi][getSkillLv(nowXi)];
                // Must stay in step with getSkillLv, which reads the same level field for each
                // branch index.
                switch (nowXi)
                {
                    case 0:
                        GamePorxy.getInstance().heroVO.fengLv++;
                        break;
                    case 1:
                        GamePorxy.getInstance().heroVO.huoLv++;
                        break;
                    case 2:
                        GamePorxy.getInstance().heroVO.shuiLv++;
                        break;
                    case 3:
                        GamePorxy.getInstance().heroVO.tuLv++;
                        break;
                    case 4:
                        GamePorxy.getInstance().heroVO.guangLv++;
                        break;
                    case 5:
                        GamePorxy.getInstance().heroVO.anLv++;
                        break;
                }
                //保存
                GamePorxy.getInstance().setMyData();

                //>>>改变skill
                showSkillPic(nowXi);
                // Raising CHANGE_SKILL also reaches this object's own changeSkillHandler, which
                // saves the slot ids. The other events let listeners redraw chaos, HP and MP
                // values.
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_SKILL);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_CHAOS);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_HP);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);
            }
        }

        //>>>skillMsg
        private void skillPicHoverHandler(GameObject btn, bool isOver)
        {
            if (isOver)
            {
                int len = skillPicArr.Length;
                for (int i = 0; i < len; i++)
                {
                    if (btn == skillPicArr[i])
                    {
                        // Branches 0 to 3 map icon slot i to skill i. Branches 4 and 5 only use
                        // slots 0, 2 and 4, which map to skills 0, 1 and 2, so hovering slot 1 or
                        // 3 there shows nothing.
                        if (nowXi < 4)
                        {
                            showSkillMsg(nowXi, i);
                        }
                        else
                        {
                            if (i == 0)
                            {
                                showSkillMsg(nowXi, 0);
                            }
                            else if (i == 2)
                            {
                                showSkillMsg(nowXi, 1);
                            }
                            else if (i == 4)
                            {
                                showSkillMsg(nowXi, 2);
                            }
                        }
                    }
                }
            }
        }

        private void xiBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isDown)
            {
                int len = xiBtnArr.Length;
                for (int i = 0; i < len; i++)
                {
                    if (btn == xiBtnArr[i])
                    {
                        // The pressed button gets its own sprite (index 2 becomes "btn3"), and
                        // every other button is reset to "btn7".
                        xiBtnArr[i].GetComponent<UISprite>().spriteName = "btn" + (i + 1);
                        nowXi = i;
                        showSkillPic(nowXi);
                    }
                    else
                    {
                        xiBtnArr[i].GetComponent<UISprite>().spriteName = "btn7";
                    }
                }
            }
        }

        public void showPoint()
        {
            // Shows the hero's unspent points, refreshed on every showPrice call.
            allTxt.GetComponent<UILabel>().text = "" + GamePorxy.getInstance().heroVO.point;
        }

        //id(0风1火2水3土4光5暗) lv(level)
        private void showPrice(int id, int lv)
        {
            showPoint();
            // Level 5 on branches 0 to 3, or level 3 on branches 4 and 5, is the cap. At the cap
            // the price reads MAX and the level-up button and label are hidden with alpha 0.
            if ((id < 4 && lv > 4) || (id >= 4 && lv > 2))
            {
                needTxt.GetComponent<UILabel>().text = "MAX";
                needTxt.GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
                lvup.GetComponent<UISprite>().alpha = 0;
                lvupLabel.GetComponent<UILabel>().alpha = 0;
                return;
            }
            lvup.GetComponent<UISprite>().alpha = 1;
            lvupLabel.GetComponent<UILabel>().alpha = 1;


            needTxt.GetComponent<UILabel>().text = "" + GamePorxy.getInstance().skillPriceDic[id][lv];
            // The price is red when the hero cannot afford it and grey otherwise.
            if (GamePorxy.getInstance().skillPriceDic[id][lv] > GamePorxy.getInstance().heroVO.point)
            {
                needTxt.GetComponent<UILabel>().color = new Color(0.9f, 0f, 0f, 1f);
            }
            else
            {
                needTxt.GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
        }

        private void showSkillMsg(int id, int lv)
        {
            // lv is clamped to the last skill of the branch, so a maxed branch keeps showing its
            // top skill. Keys are one-based: branch 1 at lv 2 reads "skill2_3" and "skillMsg2_3".
            if (id < 4 && lv > 4)
            {
                lv = 4;
            }
            if (id >= 4 && lv > 2)
            {
                lv = 2;
            }

            skillNameTxt.GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()["skill" + (id + 1) + "_" + (lv + 1)];
            skillMsgTxt.GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()["skillMsg" + (id + 1) + "_" + (lv + 1)];
        }

        private int getSkillLv(int id)
        {
            // Branches outside 0 to 5 return level 0.
            int lv = 0;
            switch (id)
            {
                case 0:
                    lv = GamePorxy.getInstance().heroVO.fengLv;
                    break;
                case 1:
                    lv = GamePorxy.getInstance().heroVO.huoLv;
                    break;
                case 2:
                    lv = GamePorxy.getInstance().heroVO.shuiLv;
                    break;
                case 3:
                    lv = GamePorxy.getInstance().heroVO.tuLv;
                    break;
                case 4:
                    lv = GamePorxy.getInstance().heroVO.guangLv;
                    break;
                case 5:
                    lv = GamePorxy.getInstance().heroVO.anLv;
                    break;
            }
            return lv;
        }

        private void showUseSkill()
        {
            // Each saved skill id picks its slot sprite through skillIdToPicId and is stored on
            // the slot's InventoryItem, where changeSkillHandler reads it back. useSkillArr needs
            // at least as many slots as there are saved ids.
            int leng = GamePorxy.getInstance().heroVO.saveSkillArr.Count;
            for (int i = 0; i < leng; i++)
            {
                useSkillArr[i].GetComponent<UISprite>().spriteName = GamePorxy.getInstance().skillIdToPicId[GamePorxy.getInstance().heroVO.saveSkillArr[i]];
                useSkillArr[i].GetComponent<InventoryItem>().skillId = GamePorxy.getInstance().heroVO.saveSkillArr[i];
            }
        }

        //id 从0-5
        private void showSkillPic(int id)
        {
            // The current level is the count of learned skills, so icon i is lit when lv > i, and
            // lv itself indexes the next skill to show and price.
            int lv = getSkillLv(id);

            if (id < 4)
            {
                // Branches 0 to 3 use five sprites starting at id * 5 + 1. Branch 2 gives p 11, so
                // at level 3 skill0011 to skill0013 are lit and skill_hui0014 and skill_hui0015
                // are greyed.
                int p = (id) * 5 + 1;
                int leng = skillPicArr.Length;
                for (int i = 0; i < leng; i++)
                {
                    if (lv > i)
                    {
                        skillPicArr[i].GetComponent<UISprite>().spriteName = "skill00" + (p + i);
                    }
                    else
                    {
                        skillPicArr[i].GetComponent<UISprite>().spriteName = "skill_hui00" + (p + i);
                    }
                }
                skillPicArr[1].GetComponent<UISprite>().alpha = 1;
                skillPicArr[3].GetComponent<UISprite>().alpha = 1;
            }
            else
            {
                // Branches 4 and 5 both start at sprite 21 and fill only the even slots with index
                // 0 to 2, while slots 1 and 3 are hidden.
                int p = 5 * 4 + 1;
                int leng = skillPicArr.Length;
                int index = 0;
                for (int i = 0; i < leng; i = i + 2)
                {
                    if (lv > index)
                    {
                        skillPicArr[i].GetComponent<UISprite>().spriteName = "skill00" + (p + index);
                    }
                    else
                    {
                        skillPicArr[i].GetComponent<UISprite>().spriteName = "skill_hui00" + (p + index);
                    }
                    index++;
                }
                skillPicArr[1].GetComponent<UISprite>().alpha = 0;
                skillPicArr[3].GetComponent<UISprite>().alpha = 0;
            }


            //msg
            showSkillMsg(id, lv);
            //lvup
            showPrice(id, lv);
            //click_id
            showUseSkill();
        }
        protected override void gameUpdate()
        {

        }

        //返回游戏
        private void exitBtnOnPressHandler(GameObject btn, bool isDown)
        {
            if (isDown)
            {
                // Slides the panel out of view; backHandler runs when the move ends and resumes
                // game time.
                moveTo(this.gameObject, 0, 1080, 20, backHandler);
            }
        }

        private void backHandler(GameObject obj)
        {
            Time.timeScale = 1;
        }

        //显示
        public void showMove()
        {
            // Slides the panel back to the origin with no callback.
            moveTo(this.gameObject, 0, 0, 20, null);
        }
    }
}
