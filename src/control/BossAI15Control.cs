/*
 * Runs a boss as a per-frame state machine keyed on attackType. After an idle countdown it picks
 * one of three attacks at random: a charge that leads into a leap, a leap-and-dive, or a weapon
 * fade that drops a skill at the hero. gameUpdate advances the current state each frame, and timed
 * callbacks scheduled with invoke move the machine between states and fire the landing effects.
 * gameUpdate and these callbacks share the yingzhi countdown and the chongfengNum frame counter,
 * and each state sets the values the next one relies on.
 */
using System;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
    public class BossAI15Control : BossAIBase
    {
        int indexTime;
        int type;
        int childType;
        bool isLeft;
        public float moveStart;
        bool isVigilance;
        int isBack;
        /// <summary>
        /// Idle frames left before a new attack is picked; it is counted down only while attackType
        /// is 0.
        /// </summary>
        int yingzhi;
        /// <summary>
        /// Current state: 0 idle, -1 waiting for the charge to start, 1 charging, 2 leaping, 3
        /// fading the weapon out or in.
        /// </summary>
        int attackType;
        /// <summary>
        /// Frames spent in the charge; it is reset to 0 whenever a new attack is chosen.
        /// </summary>
        int chongfengNum;
        int skillFoot;

        /// <summary>
        /// Weapon sprite whose SpriteRenderer alpha is faded in state 3.
        /// </summary>
        public GameObject wuqi;
        /// <summary>
        /// Sets the direction of the state-3 fade: true fades the weapon out, false fades it back
        /// in.
        /// </summary>
        bool isXS;
        // Use this for initialization
        public void Start()
        {
            // With 120 here, the first attack is chosen after 120 gameUpdate calls.
            yingzhi = 120;
            attackType = 0;

            transform.eulerAngles = new Vector3(0, 0, 0);
        }

        public void OnDestroy()
        {
           
        }

        protected override void gameUpdate()
        {
            if (!isRun) return;
            if (GetComponent<ActionMediator>().isDead) { return; }
            // Each branch handles one state. State -1 has no branch, so the boss stands still for
            // the 0.5 s until cfHandler sets state 1.
            if (attackType == 0)
            {
                yingzhi--;
                if (yingzhi <= 0)
                {
                    // Range(0, 100) yields 0 to 99. Values 0–32 (33 of them) start a charge, 33–65
                    // (33) a leap, and 66–99 (34) the weapon fade.
                    int id = UnityEngine.Random.Range(0, 100);
                    if (id >= 0 && id < 33)
                    {
                        if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
                        {
                            transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                        else
                        {
                            transform.eulerAngles = new Vector3(0, 180, 0);
                        }
                        attackType = -1;
                        shanMaoziHong();
                        invoke(cfHandler, 0.5f);
                    }
                    else if (id >= 33 && id < 66)
                    {
                        attackType = 2;
                    }
                    else
                    {
                        attackType = 3;
                        isXS = true;
                    }
                   
                    chongfengNum = 0;
                }
            }
            else if (attackType == 1)
            {
                // The charge lasts 60 frames. Translate moves along the local right axis, so when
                // rotated 180° in y the boss moves toward world left.
                chongfengNum++;
                if (chongfengNum < 60)
                {
                    if (transform.eulerAngles.y == 0)
                    {
                        transform.Translate(Vector3.right * 15 * Time.deltaTime);
                    }
                    else
                    {
                        transform.Translate(Vector3.right * 15 * Time.deltaTime);
                    }
                }

                // On frame 60 the charge goes straight into a leap instead of returning to idle.
                if (chongfengNum == 60)
                {
                    GetComponent<ActionMediator>().animator.SetInteger("type", 0);
                    attackType = 2;      
                }
            }
            else if (attackType == 2)
            {
                if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                }
                // This upward push, followed 0.3 s later by the downward dive in xiechong, forms
                // the leap. attackType returns to 0 here, so the idle countdown restarts while the
                // leap plays out.
                GetComponent<Rigidbody2D>().AddForce(Vector3.up * 1500f);
                invoke(xiechong, 0.3f);
                attackType = 0;
                yingzhi = 120;
               
            }
            else if (attackType == 3)
            {
                // isXS was set true when this attack was chosen, so the weapon fades out first;
                // wuqiShowHandler later sets it false to fade back in.
                if (isXS)
                {
                    wuqiRemove();
                }
                else
                {
                    wuqiShow();
                }
            }
        }

        private void cfHandler(GameObject obj)
        {
            attackType = 1;
            GetComponent<ActionMediator>().animator.SetInteger("type", 1);
        }

        void wuqiRemove()
        {
            // Alpha drops by 0.1 per frame, so from full opacity it reaches zero in roughly ten
            // frames.
            wuqi.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f);
            if (wuqi.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                attackType = 0;
                // The huge countdown stops state 0 from choosing a new attack. wuqiShowHandler
                // moves the boss to state 3 after 1.2 s, long before the count can run out:
                // 12,000,000 frames is over 55 hours at 60 frames per second.
                yingzhi = 12000000;
                playBossSkill();
                // The event fires 1 s after the skill spawns, and the fade-in starts 0.2 s after
                // that.
                invoke(zpHandler, 1f);
                invoke(wuqiShowHandler, 1.2f);
            }
        }
        void zpHandler(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
        }
        void wuqiShow()
        {
            wuqi.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f);
            // Once alpha reaches 1, the boss returns to idle with the normal 120-frame countdown.
            if (wuqi.GetComponent<SpriteRenderer>().color.a >= 1)
            {
                attackType = 0;
                yingzhi = 120;
            }
        }
        private void wuqiShowHandler(GameObject obj = null)
        {
            attackType = 3;
            isXS = false;
        }


        private void playBossSkill(GameObject obj = null)
        {
            // The skill is created under the boss and then moved under the boss's parent, so it
            // does not follow the boss. Its x is the hero's current local x and its y is fixed at
            // -10.
            GameObject skill = CreatUI.getInstance().creatObj("skill/skill_18", transform);
            skill.transform.parent = transform.parent;
            skill.name = "mSkill_18";

            skill.transform.localPosition = new Vector3(GamePorxy.getInstance().myHero.transform.localPosition.x, -10, 0);
            skill.transform.eulerAngles = new Vector3(0, 0, 180);
            skill.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            // Copies the at value from the boss's ActionMediator to the skill's SkillMediator.
            skill.GetComponent<SkillMediator>().at = GetComponent<ActionMediator>().at;
            CreatUI.getInstance().creatObj("sounds/jcdSound", transform);
        }



        void xiechong(GameObject obj)
        {
            // Sleep followed by WakeUp halts the body before the dive forces are applied.
            GetComponent<Rigidbody2D>().Sleep();
            GetComponent<Rigidbody2D>().WakeUp();
            GetComponent<ActionMediator>().animator.SetInteger("type", 10);
            GetComponent<Rigidbody2D>().AddForce(Vector3.down * 1500f);
            if (transform.eulerAngles.y == 0)
            {
                // AddForce takes world directions, so unlike Translate the horizontal push has to
                // be chosen from the facing.
                GetComponent<Rigidbody2D>().AddForce(Vector3.right * 1500f);
            }
            else
            {
                GetComponent<Rigidbody2D>().AddForce(Vector3.left * 1500f);
            }
            invoke(jidi, 0.3f);
        }
        void jidi(GameObject obj)
        {
            // Runs 0.3 s into the dive: it halts the body again and spawns the landing effect 1.5
            // units below the boss.
            GetComponent<Rigidbody2D>().Sleep();
            GetComponent<Rigidbody2D>().WakeUp();
            GameObject eff = CreatUI.getInstance().creatObj("skill/skill_13", transform.parent);
            if (transform.eulerAngles.y == 0)
            {
                eff.transform.position = new Vector3(transform.position.x, transform.position.y - 1.5f, 0);
            }
            else
            {
                eff.transform.position = new Vector3(transform.position.x , transform.position.y - 1.5f, 0);
            }
            eff.transform.localScale = new Vector3(4, 2, 2);
            eff.transform.eulerAngles = new Vector3(-90, 0, 0);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
        }
    }
}
