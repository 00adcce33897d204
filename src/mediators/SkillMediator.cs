/*
 * Drives one skill effect object from charge, through release, to removal. While isXL is set, each
 * gameUpdate tick raises skillXLNum and grows the effect. For the player's own skill, each tick
 * also pushes the charge to GamePorxy and raises CHANGE_YC for the gauge. A CTR_SKILL_RELEASE
 * event whose data is this object's parent transform ends charging: a short charge cancels the
 * skill, and a full charge spends MP or applies a recovery. Skills that are not recoveries are
 * then detached from the caster and travel sideways for skillLifeNum ticks. Touching a floor, m_
 * or myHero object spawns an impact effect and destroys the skill, except for the ids that return
 * early.
 */
using UnityEngine;
using Assets.scripts.unitl;
using Assets.scripts.ievent;
using Assets.scripts.model;
using Assets.scripts.control;
using Assets.scripts.@global;

namespace Assets.scripts.mediators
{
    public class SkillMediator : GameBaseMediator
    {
        /// <summary>
        /// Number of charge ticks needed before a release counts; Start replaces it for the
        /// player's ids 3 and 4.
        /// </summary>
        public int skillXLNumConst = 30; //必须吸蓄再释放，此数字代表吸蓄尺度
        /// <summary>
        /// Counts charge ticks and is compared with skillXLNumConst when the skill is released.
        /// </summary>
        private int skillXLNum = 0; //吸蓄
        /// <summary>
        /// Horizontal world distance moved per tick after release; over 25 life ticks a travelling
        /// skill covers 25 * 0.3 = 7.5 units.
        /// </summary>
        private float skillSpeed = 0.3f; //释放速度
        private bool isRelease = false;
        /// <summary>
        /// Ticks left after release before the object destroys itself.
        /// </summary>
        public int skillLifeNum = 25; //释放生命周期
        /// <summary>
        /// Set at release from the caster's facing; it picks the sign of the horizontal move.
        /// </summary>
        private bool isLeft = false;
        /// <summary>
        /// When true, the released skill stays in place and the caster's facing is not sampled.
        /// </summary>
        public bool isDown = false;
        /// <summary>
        /// Charging flag, set from outside this class; it is cleared on release or when a recovery
        /// charge completes.
        /// </summary>
        public bool isXL = false;

        public int skillId;
        /// <summary>
        /// Owner sent with SKILL_OVER; once it becomes null, skills with ids below 9 are removed.
        /// </summary>
        public Transform parent; //创建给谁使用
        public bool isMy;
        public bool isBoss = false;
        public int at;


        /// <summary>
        /// Ids 0, 1, 2, 6, 7 and 8 start nearly invisible at scale 0.01 so skillXL can grow them.
        /// Their collider stays off until release, so a charging skill touches nothing.
        /// </summary>
        public void Start()
        {
            //重置技能尺寸
            if (skillId != 3 && skillId != 4 && skillId != 5 && skillId < 9)
            {
                transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            }
            //重置碰撞体
            if (skillId != 3 && skillId != 4 && skillId != 5 && skillId < 9)
            {
                GetComponent<CircleCollider2D>().isTrigger = true;
                GetComponent<CircleCollider2D>().enabled = false;
            }

            //吸蓄skill留蓝槽和QTE
            if (isMy)
            {
                // For the player's recovery skills the threshold scales with a hero value:
                // skillAddHpYC 2 gives 2 * 60 = 120 charge ticks.
                if (skillId == 3)
                {
                    skillXLNumConst = GamePorxy.getInstance().heroVO.skillAddHpYC * 60;
                }
                if (skillId == 4)
                {
                    skillXLNumConst = GamePorxy.getInstance().heroVO.skillAddMpYC * 60;
                }

                // Publishes the starting charge and threshold before SHOW_YC so the gauge can draw
                // from them.
                GamePorxy.getInstance().skillXLNum = skillXLNum;
                GamePorxy.getInstance().skillXLNumConst = skillXLNumConst;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SHOW_YC);
            }
            // Every instance listens, and skillReleaseHandler filters by parent transform, so only
            // the skill attached to the releasing character reacts.
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_SKILL_RELEASE, skillReleaseHandler);
        }

        public void OnDestroy()
        {
            // Unhooks the listener so a destroyed skill no longer receives release events.
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_SKILL_RELEASE, skillReleaseHandler);
        }

        private void skillReleaseHandler(GEvent str)
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so an
            // event that reaches a destroyed object does nothing.
            if (this == null) return;
            if ((Transform)str.data != transform.parent) return;

            isXL = false;

            // On an early release the gauge is removed, the owner is told the skill is over, and
            // the object is destroyed with no MP cost and no effect.
            if (skillXLNum < skillXLNumConst)//skill吸蓄不足
            {
                if (isMy)
                {
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.REMOVE_YC);
                }
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SKILL_OVER, parent);
                Destroy(gameObject);

                return;
            }

            Dispatcher.getInstance().dispatchEvent(GlobalEvent.SKILL_OVER, parent);
            if (isMy)
            {
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.REMOVE_YC);
                // MP is only charged for the player's own skills. Ids 3 and 4 apply their recovery
                // right here and destroy the object instead of travelling.
                switch (skillId)
                {
                    case 0: //风伤2
                        GamePorxy.getInstance().heroVO.mp -= 10;
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);
                        break;
                    case 1: //火伤
                        GamePorxy.getInstance().heroVO.mp -= 20;
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);
                        break;
                    case 2: //水攻
                        GamePorxy.getInstance().heroVO.mp -= 20;
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);
                        break;
                    case 3: //生命恢复
                        GamePorxy.getInstance().heroVO.mp -= 25;
                        // The heal goes to the caster's ActionMediator hp and is capped at
                        // heroVO.maxHp; for example, hp 90 plus 30 with maxHp 100 ends at 100.
                        transform.parent.transform.GetComponent<ActionMediator>().hp += GamePorxy.getInstance().heroVO.skillAddHp;
                        if (transform.parent.transform.GetComponent<ActionMediator>().hp > GamePorxy.getInstance().heroVO.maxHp)
                        {
                            transform.parent.transform.GetComponent<ActionMediator>().hp = GamePorxy.getInstance().heroVO.maxHp;
                            GamePorxy.getInstance().heroVO.hp = transform.parent.transform.GetComponent<ActionMediator>().hp;
                        }
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_HP);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);

                        Destroy(gameObject);
                        return;
                    case 4: //魔法恢复
                        // MP recovery costs nothing and is capped at maxMp; for example, mp 70
                        // plus 50 with maxMp 100 gives 100.
                        GamePorxy.getInstance().heroVO.mp += GamePorxy.getInstance().heroVO.skillAddMp;
                        if (GamePorxy.getInstance().heroVO.mp > GamePorxy.getInstance().heroVO.maxMp)
                        {
                            GamePorxy.getInstance().heroVO.mp = GamePorxy.getInstance().heroVO.maxMp;
                        }
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);

                        Destroy(gameObject);
                        return;
                }
            }

            //快速奥义落地触发连续技
            if (GetComponent<CircleCollider2D>())
            {
                // Turning the trigger off and enabling the collider makes it solid, so
                // OnCollisionEnter2D can fire during flight; prefabs without a collider skip this
                // step.
                GetComponent<CircleCollider2D>().isTrigger = false;
                GetComponent<CircleCollider2D>().enabled = true;
            }

            //由于TransText中的特殊21、24、25连续技需要使用，延迟判断
            if (!isDown)
            {
                // A caster rotated away from y 0 faces left, so the skill then flies toward
                // negative x.
                if (transform.parent.eulerAngles.y == 0)
                {
                    isLeft = false;
                }
                else
                {
                    isLeft = true;
                }
            }

            //特殊toward写在这里【创建时应用toward需要父物体transform.parent已赋值】
            if (skillId == 22 || skillId == 25) GetComponent<TurnObj>().isTurn = true;

            // TurnObj is set just above, while transform.parent is still the caster. Moving up to
            // the caster's own parent detaches the skill so it stops following the caster. It also
            // means later CTR_SKILL_RELEASE events for that caster no longer match this object.
            transform.parent = transform.parent.parent;
            // Starts both the sideways movement in skillRelease and the countdown in skillLife.
            isRelease = true;
        }

        /// <summary>
        /// Order within each tick: charge, then move, then age.
        /// </summary>
        protected override void gameUpdate()
        {
            skillXL(); //技能原地吸蓄

            skillRelease(); //技能释放

            skillLife(); //生命周期

            // Ids below 9 do not outlive their owner; other ids keep running after parent is gone.
            if (parent == null && skillId < 9)
            {
                Destroy(gameObject);
            }
        }

        private void skillLife()
        {
            if (isRelease)
            {
                // With skillLifeNum 25, the object is destroyed on the 25th tick after release.
                skillLifeNum--;
                if (skillLifeNum <= 0)
                {
                    isRelease = false;
                    Destroy(gameObject);
                }
            }
        }

        private void skillXL()
        {
            if (isXL)
            {
                skillXLNum++;
                //吸蓄不大
                if (skillXLNum < skillXLNumConst && skillId != 3 && skillId != 4)
                {
                    // The growth step is 2 / skillXLNumConst per tick while below the threshold.
                    // With 30, ticks 1 to 29 add 29 * 2/30, taking scale from 0.01 to about 1.94.
                    // Ids 3 and 4 never grow.
                    transform.localScale += new Vector3(2f / skillXLNumConst, 2f / skillXLNumConst, 2f / skillXLNumConst);
                }

                if (isMy)
                {
                    // Only the player's own skill clamps the counter; other skills keep counting
                    // past the threshold.
                    if (skillXLNum >= skillXLNumConst)//吸蓄完成
                    {
                        // Holding at the threshold keeps the gauge full while charging continues.
                        skillXLNum = skillXLNumConst;//保持满槽
                        // A recovery skill releases itself once charged. It spawns an effect on
                        // the caster and ends the skill with SKILL_OVER. It then raises
                        // CTR_SKILL_RELEASE for the caster, which this object's
                        // skillReleaseHandler treats as a full-charge release. The return skips
                        // the gauge update.
                        if (skillId == 3)
                        {
                            GameObject tmp = CreatUI.getInstance().creatObj("skill/skill3/skill3over", transform.parent);
                            tmp.transform.localPosition = new Vector3(0, 1, 0);
                            tmp.transform.parent = transform.parent;
                            tmp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            transform.parent.GetComponent<HeroControl>().skillNum = 0;

                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.SKILL_OVER, transform.parent);//本体防重
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, transform.parent);//吸蓄防重
                            isXL = false;
                            return;
                        }
                        // Same self-release path as id 3, with the MP effect and a larger effect
                        // scale.
                        if (skillId == 4)
                        {
                            GameObject tmp = CreatUI.getInstance().creatObj("skill/skill4/skill4over", transform.parent);
                            tmp.transform.localPosition = new Vector3(0, 1, 0);
                            tmp.transform.parent = transform.parent;
                            tmp.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                            transform.parent.GetComponent<HeroControl>().skillNum = 0;

                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.SKILL_OVER, transform.parent);//本体防重
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, transform.parent);//吸蓄防重
                            isXL = false;
                            return;
                        }
                    }

                    // Runs on every charging tick, including the clamped full-charge ticks, so the
                    // gauge tracks skillXLNum.
                    GamePorxy.getInstance().skillXLNum = skillXLNum;
                    GamePorxy.getInstance().skillXLNumConst = skillXLNumConst;
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_YC);

                    //特殊prefabs偏移量写在这里
                    if (skillId != 3 && skillId != 4)
                    {
                        // Reapplied every tick so the charging effect stays at a fixed offset from
                        // the caster.
                        transform.localPosition = new Vector3(1.5f, 0.5f, 0f);
                    }
                }
            }
        }

        private void skillRelease()
        {
            if (isRelease)
            {
                // Stationary released skills still age in skillLife but never move.
                if (isDown) return;
                if (isLeft)
                {
                    transform.position -= new Vector3(skillSpeed, 0, 0);
                }
                else
                {
                    transform.position += new Vector3(skillSpeed, 0, 0);
                }
            }
        }

        /// <summary>
        /// These ids return before the name test, so contact never destroys them here.
        /// </summary>
        protected new void OnCollisionEnter2D(Collision2D coll)
        {
            //wu火炎竜  龙鸣风 鸣魔海   火伤2  水符 连续touch

            if (skillId == 5 || skillId == 9 || skillId == 10 || skillId == 11 || skillId == 13 || skillId == 15
                || skillId == 18 || skillId == 21 || skillId == 22 || skillId == 23 || skillId == 24 || skillId == 25
                || skillId == 26) return;

            // Names are split on '_', so any name whose first segment is m matches, while the hero
            // must be named exactly myHero. A name with no '_' yields the whole name as temp[0].
            var temp = coll.gameObject.name.Split('_');
            if (temp[0] == "floor" || temp[0] == "m" || coll.gameObject.name == "myHero")
            {
                // Impact effects are created under the skill's current parent at its world
                // position. Ids 14, 16 and 17 reuse the effects of ids 1, 2 and 0, and id 12's
                // effect is rotated -90 degrees around x.
                switch (skillId)
                {
                    case 0:
                        GameObject tmp1 = CreatUI.getInstance().creatObj("skill/skill0/skill0over", transform.parent);
                        tmp1.transform.position = transform.position;
                        break;
                    case 1:
                        GameObject tmp2 = CreatUI.getInstance().creatObj("skill/skill1/skill1over", transform.parent);
                        tmp2.transform.position = transform.position;
                        break;
                    case 2:
                        GameObject tmp3 = CreatUI.getInstance().creatObj("skill/skill2/skill2over", transform.parent);
                        tmp3.transform.position = transform.position;
                        break;
                    case 12:
                        GameObject tmp4 = CreatUI.getInstance().creatObj("skill/skill12/skill12over", transform.parent);
                        tmp4.transform.position = transform.position;
                        tmp4.transform.eulerAngles = new Vector3(-90f, 0, 0);
                        break;
                    case 14:
                        GameObject tmp5 = CreatUI.getInstance().creatObj("skill/skill1/skill1over", transform.parent);
                        tmp5.transform.position = transform.position;
                        break;
                    case 16:
                        GameObject tmp6 = CreatUI.getInstance().creatObj("skill/skill2/skill2over", transform.parent);
                        tmp6.transform.position = transform.position;
                        break;
                    case 17:
                        GameObject tmp7 = CreatUI.getInstance().creatObj("skill/skill0/skill0over", transform.parent);
                        tmp7.transform.position = transform.position;
                        break;
                    case 19:
                        GameObject tmp8 = CreatUI.getInstance().creatObj("skill/skill19/skill19over", transform.parent);
                        tmp8.transform.position = transform.position;
                        break;

                    //空over特效 在onHitHandler
                    //判断switch在此  关闭些collider，over于onHitHandler

                    case 13:
                        break;
                    case 15:
                        break;
                    case 18:

                        break;

                }
                // Any matching contact ends the skill, whether or not an effect was spawned for
                // its id.
                isRelease = false;
                Destroy(gameObject);
            }
        }


    }
}
