/*
 * Runs a boss as a per-frame state machine keyed on attackType, and leaves a trail effect at its
 * position every 20 frames. After an idle countdown it picks at random among a slow walk, a
 * grow-and-slam attack, and a flight that drops a skill every 30 frames before landing. gameUpdate
 * advances the current state. The grow-and-slam runs through changeScene callbacks and timed
 * invoke calls that resize the boss, change attackFW and spawn the ground effect. The other
 * helpers steer the boss by dispatching movement and attack events for its transform: keeping
 * watch within 25 units of the hero, returning to moveStart, and approaching the hero.
 */
using System;
using Assets.scripts.@global;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.scripts.control
{
    public class BossAI16Control : BossAIBase
    {
        int indexTime;
        int type;
        int childType;
        bool isLeft;
        /// <summary>
        /// Home x position that vigilance and back send the boss toward once the hero leaves range.
        /// </summary>
        public float moveStart;
        /// <summary>
        /// True while the boss is within 25 units of the hero in x. vigilance uses the change from
        /// true to false to start the walk home.
        /// </summary>
        bool isVigilance;
        /// <summary>
        /// Return direction: 0 not returning, 1 walking right toward moveStart, 2 walking left.
        /// </summary>
        int isBack;
        /// <summary>
        /// Frame countdown before the next attack in state 0; fineMove also counts it down.
        /// </summary>
        int yingzhi;
        /// <summary>
        /// Current state: 0 idle, 1 walking, 2 grow-and-slam, 3 takeoff, 4 flying.
        /// </summary>
        int attackType;
        /// <summary>
        /// Frame counter for states 1 and 4; it is reset when an attack is chosen.
        /// </summary>
        int chongfengNum;
        int skillFoot;

        /// <summary>
        /// Frames since start, used to time the trail effect.
        /// </summary>
        int duIndex;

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
            duIndex++;
            // Fires on every 20th frame, so the first trail appears on frame 20. Each trail is
            // placed under the boss's parent at the boss's local position, so it stays behind as
            // the boss moves.
            if (duIndex %20==0)
            {
                var obj = CreatUI.getInstance().creatObj("eff/duwu", transform.parent);
                obj.transform.localScale = new Vector3(2,2,2);
                obj.transform.localPosition = transform.localPosition;
            }
            if (attackType == 0)
            {
                yingzhi--;
                if (yingzhi <= 0)
                {
                    // Range gives 0 to 99: 0–32 walk, 33–65 grow-and-slam, 66–99 flight. In every
                    // case the boss then turns to face the hero.
                    int id = UnityEngine.Random.Range(0, 100);
                    if (id >= 0 && id < 33)
                    {
                        attackType = 1;
                        GetComponent<ActionMediator>().animator.SetInteger("type",1); 
                       
                    }
                    else if (id >= 33 && id < 66)
                    {
                        attackType = 2;
                    }
                    else 
                    {
                        attackType = 3;
                    }
                    chongfengNum = 0;
                    if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
                    {
                        transform.eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                }
            }
            else if (attackType == 1)
            {
                // Walks at 7 units per second along its local right for 90 frames before returning
                // to idle. Local right points to world left when the boss is rotated 180° in y.
                chongfengNum++;
                if (transform.eulerAngles.y == 0)
                {
                    transform.Translate(Vector3.right * 7 * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.right * 7 * Time.deltaTime);
                }

                if (chongfengNum == 90)
                {
                    attackType = 0;
                    yingzhi = 120;
                    GetComponent<ActionMediator>().animator.SetInteger("type", 0); 
                }
            }
            else if (attackType == 2)
            {
                // State 2 returns to idle at once with a 180-frame countdown, so the countdown
                // runs while changeScene and the timed callbacks carry out the attack. changeScene
                // gets 0 here and 1 in attackBack2, with changeBigHandler passed as its callback.
                attackType = 0;
                yingzhi = 180;
                changeScene(gameObject, 0, 0.05f, 20, changeBigHandler);
            }
            else if (attackType == 3)
            {
                attackType = 4;
                // State 4 does not count this value down, and it resets yingzhi to 120 when the
                // flight ends.
                yingzhi = 18000;
                // The boss_remove effect is left at the takeoff point with the boss's rotation.
                var obj = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
                obj.transform.eulerAngles = transform.eulerAngles;
                obj.transform.localScale = new Vector3(2,2,2);
                obj.transform.localPosition = transform.localPosition;
                // Gravity is switched off and the boss is lifted 8 units, so it moves level
                // throughout state 4.
                GetComponent<Rigidbody2D>().gravityScale = 0;
                transform.localPosition += new Vector3(0,8,0);
                chongfengNum = 0;
            }
            else if (attackType == 4)
            {
                chongfengNum++;
                if (transform.eulerAngles.y == 0)
                {
                    transform.Translate(Vector3.right * 7 * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.right * 7 * Time.deltaTime);
                }

                // Drops a skill every 30 frames. Over the 175-frame flight that is frames 30, 60,
                // 90, 120 and 150, five drops in all. Each drop plays animation 5 and spawns the
                // skill 0.2 s later.
                if (chongfengNum%30==0)
                {
                    GetComponent<ActionMediator>().animator.SetInteger("type", 5);
                    invoke(duSkill,0.2f);
                }

                if (chongfengNum == 175)
                {
                    attackType = 0;
                    yingzhi = 120;
                    // Gravity is set to 5 here, not back to whatever value it had before takeoff.
                    GetComponent<Rigidbody2D>().gravityScale = 5;
                    GetComponent<ActionMediator>().animator.SetInteger("type", 0); 
                }
            }
        }

        private void duSkill(GameObject obj)
        {
            // The skill is created under the boss and reparented to the boss's parent, so it stays
            // where it spawned, 2 units below the boss. The animation is reset to 0 after each
            // drop.
            var skill = CreatUI.getInstance().creatObj("skill/skill_19", transform);
            skill.transform.parent = transform.parent;
            skill.name = "mSkill_19";
            skill.transform.eulerAngles = new Vector3(0,0,0);
            skill.transform.localScale = new Vector3(2,2,2);
            skill.GetComponent<SkillMediator>().at = GetComponent<ActionMediator>().at;
            skill.transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y-2,0);
            GetComponent<ActionMediator>().animator.SetInteger("type", 0); 
        }

        private void changeBigHandler(GameObject obj)
        {
            // Doubles the scale to 2, sets attackFW to 10 and dispatches CTR_ATTACK for the boss.
            // The ground effect follows 0.5 s later and the shrink 1 s later.
            transform.localScale = new Vector3(2, 2, 2);
            GetComponent<ActionMediator>().attackFW = 10;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, transform);
            invoke(attackEff, 0.5f);
            invoke(attackBack2, 1f);
        }
        private void attackEff(GameObject obj)
        {
            GameObject eff = CreatUI.getInstance().creatObj("skill/skill_13", transform.parent);
            if (transform.eulerAngles.y == 0)
            {
                // The effect is placed 2 units ahead of the boss in its facing direction and 1.5
                // units below. Its x scale of 6 makes it wider than the 4-wide effect in
                // luodiHandler.
                eff.transform.position = new Vector3(transform.position.x + 2f, transform.position.y - 1.5f, 0);
            }
            else
            {
                eff.transform.position = new Vector3(transform.position.x - 2f, transform.position.y - 1.5f, 0);
            }
            eff.transform.localScale = new Vector3(6, 2, 2);
            eff.transform.eulerAngles = new Vector3(-90, 0, 0);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
        }
        private void attackBack2(GameObject obj)
        {
            // Restores attackFW to 6.5 before the second changeScene call, whose callback sets the
            // scale back to 1.
            GetComponent<ActionMediator>().attackFW = 6.5f;
            changeScene(gameObject, 1, 0.05f, 20, changeSmallHandler);
        }
        private void changeSmallHandler(GameObject obj)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        
    private void attack3Handler(GameObject obj)
    {
        // Plays animation 9, then 0.5 s later spawns the dg effect 1.5 units in front of the boss
        // and dispatches ACTION_ATTACK for it.
        GetComponent<ActionMediator>().animator.SetInteger("type", 9);
        invoke(attack3EffHandler, 0.5f);
    }
    void attack3EffHandler(GameObject obj)
    {
        GameObject eff = CreatUI.getInstance().creatObj("eff/dg", transform.parent);
        eff.transform.eulerAngles = transform.eulerAngles;
        eff.transform.localScale = new Vector3(2, 2, 2);
        if (transform.eulerAngles.y == 0)
        {
            eff.transform.position = transform.position + new Vector3(1.5f, 0, 0);
        }
        else
        {
            eff.transform.position = transform.position + new Vector3(-1.5f, 0, 0);
        }
        Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, transform);
    }

    void luodiHandler(GameObject obj)
    {
        GameObject eff = CreatUI.getInstance().creatObj("skill/skill_13", transform.parent);
        // The landing effect sits at world y -3 whatever the boss's height. Then the event is sent
        // with 10, and attack3Handler runs 0.5 s later.
        eff.transform.position = new Vector3(transform.position.x, -3, 0);
        eff.transform.localScale = new Vector3(4, 2, 2);
        eff.transform.eulerAngles = new Vector3(-90, 0, 0);
        Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 10);
        invoke(attack3Handler, 0.5f);
    }
    void vigilance()
        {
            // Inside a 50-unit band centred on the hero, edges included, the boss stays on watch
            // and cancels any return. For example, with the hero at x 100 the band covers 75 to
            // 125.
            if (transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25 && transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25)
            {
                isBack = 0;
                isVigilance = true;
                return;
            }
            // Only the first call after the hero leaves the band starts the return, with the
            // direction set by which side of moveStart the boss is on. At exactly moveStart
            // nothing is dispatched and isBack stays 0.
            if (isVigilance)
            {
                isVigilance = false;
                if (transform.localPosition.x < moveStart)
                {
                    isBack = 1;
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, transform);
                }
                else if (transform.localPosition.x > moveStart)
                {
                    isBack = 2;
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, transform);
                }
            }
        }
        void back()
        {
            // The >= and <= tests stop the return even if the boss passes moveStart within one
            // frame. Setting isBack to 0 keeps the OVER events from repeating.
            if (isBack == 1 && transform.localPosition.x >= moveStart)
            {
                isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, transform);
            }
            if (isBack == 2 && transform.localPosition.x <= moveStart)
            {
                isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, transform);
            }
        }
        void fineMove()
        {
            // Returns early until yingzhi reaches 0. After that, every later call steers, because
            // nothing here resets the countdown.
            yingzhi--;
            if (yingzhi > 0)
            {
                return;
            }
            // More than 25 units away, the boss walks toward the hero; within 25 it stops, faces
            // the hero and plays animation 10. Example: boss at 60 and hero at 100 gives
            // CTR_RIGHT; boss at 90 gives CTR_RIGHT_OVER. An equal x falls to the last branch and
            // faces left.
            if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
            {
                if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 25)
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, transform);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, transform);
                    GetComponent<ActionMediator>().animator.SetInteger("type", 10); 
                }
            }
            else if (transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 25)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, transform);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, transform);
                GetComponent<ActionMediator>().animator.SetInteger("type", 10); 
            }
        }
        
        void chongfengType(GameObject obj)
        {
            // Puts the boss straight into the walking state with a fresh frame counter.
            attackType = 1;
            chongfengNum = 0;
        }
        void playBossAttack(GameObject obj)
        {
            
            // Sets attackType on the ActionMediator, which is a separate field from this class's
            // own, to 1 before dispatching CTR_ATTACK.
            GetComponent<ActionMediator>().attackType = 1;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, transform);
        }
        void playBossSkill(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, transform);
        }
    }
}
