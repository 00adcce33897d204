/*
 * Drives a boss enemy's attack loop, advanced once per gameUpdate. While idle it counts yingzhi
 * down, then picks one of five attacks at random, turns toward the hero and sets attackType. Each
 * attack state then either runs over many frames (the three-leg charge, the weapon fade-out and
 * fade-in) or schedules timed callbacks with invoke and drops straight back to idle. attackType,
 * yingzhi, chongfengNum and isXS are shared state that those callbacks change later, and each
 * attack ends by setting attackType to 0 and reloading yingzhi to set the next idle wait. Effects,
 * skills and sounds are spawned through CreatUI, and Dispatcher events tell other systems about
 * jumps, attacks and skills.
 */
using Assets.scripts.ievent;
using Assets.scripts.@global;
using System;
using UnityEngine;
using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.skill;

namespace Assets.scripts.control
{
    /// <summary>
    /// 管甲神牛
    /// </summary>
    public class BossAI20Control : BossAIBase
    {
        private int indexTime;
        private int type;
        private int childType;
        private bool isLeft;
        /// <summary>
        /// Home x position that vigilance and back steer the boss toward.
        /// </summary>
        public float moveStart;
        private bool isVigilance;
        private int isBack;
        /// <summary>
        /// Idle countdown in update frames: while attackType is 0 it drops by one per gameUpdate,
        /// and a new attack is chosen when it reaches 0. Attacks reload it with 120, 180, or a
        /// value too large to expire while a weapon skill waits on its callback.
        /// </summary>
        private int yingzhi;
        /// <summary>
        /// Attack state: 0 idle, -1 waiting for the charge, 1 charging, 2 and 5 weapon fade skills,
        /// 3 teleport strike, 4 three-hit combo. Any other value matches no branch in gameUpdate,
        /// so nothing happens that frame.
        /// </summary>
        private int attackType;
        /// <summary>
        /// Frame counter for the charge, reset to 0 whenever an attack is chosen and advanced once
        /// per update while attackType is 1.
        /// </summary>
        private int chongfengNum;
        private int skillFoot;
        /// <summary>
        /// Two weapon sprites whose alpha fades together during attack types 2 and 5; only wuqi1's
        /// alpha decides when a fade is finished.
        /// </summary>
        public GameObject wuqi1;
        public GameObject wuqi2;
        /// <summary>
        /// Fade direction for attack types 2 and 5: true fades the weapons out, false fades them
        /// back in.
        /// </summary>
        private bool isXS;

        // Use this for initialization
        public void Start()
        {
            // The first attack is chosen after 120 idle updates.
            yingzhi = 120;
            attackType = 0;
            // Faces left at spawn. Throughout the class, y 0 means facing right and y 180 means
            // facing left, and facing is tested with eulerAngles.y == 0.
            this.transform.eulerAngles = new Vector3(0, 180, 0);
        }

        public void OnDestroy()
        {

        }

        protected override void gameUpdate()
        {
            // No attack state advances until isRun is set, or while the ActionMediator reports
            // death.
            if(!isRun)
            {
                return;
            }
            if (GetComponent<ActionMediator>().isDead)
            {
                return;
            }
            if (attackType == 0)
            {
                yingzhi--;
                if (yingzhi <= 0)
                {
                    // Range with int arguments excludes the upper bound, so num runs from 0 to 99
                    // and each of the five branches has a 20 percent chance. For example, num 45
                    // selects the teleport strike (3).
                    int num = UnityEngine.Random.Range(0, 100);
                    if (num >= 0 && num < 20)
                    {
                        // -1 matches no branch below, so the boss stands still for the 0.5 s until
                        // cfHandler switches it to the charge state 1.
                        attackType = -1;

                        shanZi();
                        invoke(cfHandler, 0.5f);
                    }
                    else if (num >= 20 && num < 40)
                    {
                        attackType = 2;
                        isXS = true;
                    }
                    else if (num >= 40 && num < 60)
                    {
                        attackType = 3;
                    }
                    else if (num >= 60 && num < 80)
                    {
                        attackType = 4;
                    }
                    else
                    {
                        attackType = 5;
                        isXS = true;
                    }

                    // Turns toward the hero before the attack begins, so charges, combos and
                    // effects that read eulerAngles.y all head in the hero's direction.
                    if (this.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
                    {
                        this.transform.eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        this.transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    chongfengNum = 0;
                }
            }
            else if(attackType == 1)
            {
                // The charge has three legs timed in update frames. The run animation is set on
                // frames 1, 101 and 201, and movement happens on frames 1–59, 101–159 and 201–259.
                // On frames 60, 160 and 260 the boss stops and turns around, so the legs alternate
                // direction with a 40-frame pause between them.
                chongfengNum++;
                if (chongfengNum == 1 || chongfengNum == 101 || chongfengNum == 201)
                {
                    GetComponent<ActionMediator>().animator.SetInteger("type", 1);
                }
                if (chongfengNum < 60 || (chongfengNum > 100 && chongfengNum < 160) || (chongfengNum > 200 && chongfengNum < 260))
                {
                    if (this.transform.eulerAngles.y == 0)
                    {
                        // Translate works in local space by default, so +x moves the boss forward
                        // in whichever direction it faces, at 20 units per second.
                        this.transform.Translate(new Vector3(1, 0, 0) * 20 * Time.deltaTime);
                    }
                    else
                    {
                        this.transform.Translate(new Vector3(1, 0, 0) * 20 * Time.deltaTime);
                    }
                }
                if (chongfengNum == 60 || chongfengNum == 160 || chongfengNum == 260)
                {
                    GetComponent<ActionMediator>().animator.SetInteger("type", 0);

                    if (this.transform.eulerAngles.y == 0)
                    {
                        this.transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    else
                    {
                        this.transform.eulerAngles = new Vector3(0, 0, 0);
                    }
                }
                // After the third leg the boss goes idle with a 180-frame wait and jumps; jumpOver
                // runs 0.4 s later to bring it down.
                if(chongfengNum == 260)
                {
                    attackType = 0;
                    yingzhi = 180;
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, this.transform);
                    invoke(jumpOver, 0.4f);
                }
            }
            else if(attackType == 2)//跳斩
            {
                // Runs every frame while in this state. isXS, set when the attack is chosen, makes
                // wuqiRemove fade the weapons out until it fires the skill. Later wuqiShowHandler
                // clears isXS, so this same branch fades them back in.
                GetComponent<ActionMediator>().animator.SetInteger("type", 5);
                if (isXS)
                {
                    wuqiRemove();
                    
                }
                else
                {
                    wuqiShow();
                }
                
            }
            else if (attackType == 3)//雷远击
            {
                // Returns to idle at once; the strike itself happens in leiHandler 0.5 s later.
                attackType = 0;
                yingzhi = 120;

                // Leaves a vanish effect at the old position, then places the boss 10 units above
                // the hero.
                GameObject bodyEffect = CreatUI.getInstance().creatObj("eff/boss_remove", this.transform.parent);
                bodyEffect.transform.eulerAngles = this.transform.eulerAngles;
                bodyEffect.transform.localScale = new Vector3(2, 2, 2);
                bodyEffect.transform.localPosition = this.transform.localPosition;
                this.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(0, 10, 0);

                invoke(leiHandler, 0.5f);
            }
            else if (attackType == 4)//平砍
            {
                // Three strikes 0.5 s apart. The state returns to idle in the same frame, so the
                // 180-frame countdown runs while the strikes play out.
                invoke(attack1Handler, 0.5f);
                invoke(attack2Handler, 1f);
                invoke(attack3Handler, 1.5f);
                attackType = 0;
                yingzhi = 180;
            }
            else if (attackType == 5)//跳斩
            {
                // Same fade cycle as attack type 2, but wuqiRemove launches playBossSkill2 and
                // wuqiShow2Handler for this type.
                GetComponent<ActionMediator>().animator.SetInteger("type", 5);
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

        /// <summary>
        /// Scheduled 0.5 s after the charge is chosen; chongfengNum was already reset then, so the
        /// charge starts from frame 1.
        /// </summary>
        private void cfHandler(GameObject obj)
        {
            attackType = 1;
        }

        private void wuqiRemove()
        {
            // Each call lowers both alphas by 0.1, so from full alpha the fade-out takes about ten
            // updates.
            wuqi1.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f); ;
            wuqi2.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f);
            if (wuqi1.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                // Reads attackType before it is reset below, so the matching skill and fade-in
                // handler are scheduled.
                if (attackType == 5)
                {
                    playBossSkill2(null);
                    invoke(wuqiShow2Handler, 1.2f);
                }
                else if (attackType == 2)
                {
                    playBossSkill();
                    invoke(wuqiShowHandler, 1.2f);
                }
                attackType = 0;
                // Sets attackType to 0 with a wait too long to expire. This keeps the boss idle
                // until the handler 1.2 s later returns it to state 2 or 5 to fade the weapons in.
                yingzhi = 12000000;
            }
        }

        private void wuqiShow()
        {
            wuqi1.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f); ;
            wuqi2.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.1f);
            // Once wuqi1 is fully visible, the cycle ends with a 120-frame idle wait.
            if (wuqi1.GetComponent<SpriteRenderer>().color.a >= 1)
            {
                attackType = 0;
                yingzhi = 120;
            }
        }

        /// <summary>
        /// Restores state 2 with isXS false, so gameUpdate calls wuqiShow instead of wuqiRemove;
        /// wuqiShow2Handler does the same for state 5.
        /// </summary>
        private void wuqiShowHandler(GameObject obj = null)
        {
            attackType = 2;
            isXS = false;
        }

        private void wuqiShow2Handler(GameObject obj = null)
        {
            attackType = 5;
            isXS = false;
        }

        /// <summary>
        /// Drops six skill_24 objects 0.2 s apart, the last at 1.2 s, the same moment
        /// wuqiShow2Handler fires.
        /// </summary>
        private void playBossSkill2(GameObject obj = null)
        {
            invoke(playBossSkill3, 0.2f);
            invoke(playBossSkill3, 0.4f);
            invoke(playBossSkill3, 0.6f);
            invoke(playBossSkill3, 0.8f);
            invoke(playBossSkill3, 1f);
            invoke(playBossSkill3, 1.2f);
        }

        private void playBossSkill3(GameObject obj = null)
        {
            GameObject skill = CreatUI.getInstance().creatObj("skill/skill_24", this.transform);
            // Created under the boss and then moved to the boss's parent, so it stays where it is
            // placed instead of following the boss.
            skill.transform.parent = this.transform.parent;
            skill.name = "mSkill_24";
            // Range(-2, 2) with ints gives -2 to 1, so each drop lands up to two units left or one
            // unit right of the hero's x. It sits at fixed local y -22 and is rotated 180 about z.
            int sx = UnityEngine.Random.Range(-2, 2);
            skill.transform.localPosition = new Vector3(GamePorxy.getInstance().myHero.transform.localPosition.x + sx, -22, 0);
            skill.transform.localScale = new Vector3(1, 1, 1);
            skill.transform.eulerAngles = new Vector3(0, 0, 180);
            // Copies at from the boss's ActionMediator onto the skill.
            skill.GetComponent<SkillMediator>().at = this.GetComponent<ActionMediator>().at;

            CreatUI.getInstance().creatObj("sounds/jcdSound", this.transform);

        }

        /// <summary>
        /// Six CTR_SKILL_START events 0.2 s apart. Each is followed 0.1 s later by
        /// playBossSkillRelease, so the last release comes at 1.3 s, just after wuqiShowHandler.
        /// </summary>
        private void playBossSkill(GameObject obj = null)
        {
            invoke(playBossSkill4, 0.2f);
            invoke(playBossSkill4, 0.4f);
            invoke(playBossSkill4, 0.6f);
            invoke(playBossSkill4, 0.8f);
            invoke(playBossSkill4, 1f);
            invoke(playBossSkill4, 1.2f);
        }

        private void playBossSkill4(GameObject obj = null)
        {
            // isSkill on the ActionMediator is cleared before every start event.
            GetComponent<ActionMediator>().isSkill = false;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, this.transform);

            invoke(playBossSkillRelease, 0.1f);
        }

        private void playBossSkillRelease(GameObject obj)
        {
            CreatUI.getInstance().creatObj("sounds/jcdSound", this.transform);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, this.transform);
            GetComponent<ActionMediator>().animator.SetInteger("type", 0);
        }

        //跳跃结束
        private void jumpOver(GameObject obj)
        {
            // Ends the jump started at the end of the charge. It then pushes the body down and
            // forward with 1500-unit forces on the facing side; jidi handles the landing 0.3 s
            // later.
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, this.transform);
            GetComponent<ActionMediator>().animator.SetInteger("type", 10);
            GetComponent<Rigidbody2D>().AddForce(Vector3.down * 1500);

            if (this.transform.eulerAngles.y == 0)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector3.right * 1500);

            }
            else
            {
                GetComponent<Rigidbody2D>().AddForce(Vector3.left * 1500);
            }


            invoke(jidi, 0.3f);
        }

        private void jidi(GameObject obj)
        {
            GetComponent<Rigidbody2D>().Sleep();
            GetComponent<Rigidbody2D>().WakeUp();

            // The landing effect sits one unit below the boss in both facings, stretched 4 by 2
            // and tipped -90 about x. ZHENGPING is dispatched here with 20, where leiHandler uses
            // 10.
            GameObject bodyEffect = CreatUI.getInstance().creatObj("skill/skill_13", this.transform.parent);
            if (this.transform.eulerAngles.y == 0)
            {
                bodyEffect.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 1, 0);
            }
            else
            {
                bodyEffect.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 1, 0);

            }
            bodyEffect.transform.localScale = new Vector3(4, 2, 2);
            bodyEffect.transform.eulerAngles = new Vector3(-90, 0, 0);

            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);

        }


        //普攻1
        private void attack1Handler(GameObject obj)
        {
            // Each of the three combo handlers plays a sound and sets an animation type (3, 10,
            // 11). Its hit effect and ACTION_ATTACK event follow 0.3 s later.
            CreatUI.getInstance().creatObj("sounds/attackSound", this.transform);
            GetComponent<ActionMediator>().animator.SetInteger("type", 3);
            invoke(attack1EffHandler,0.3f);
        }
        //普攻2
        private void attack2Handler(GameObject obj)
        {
            CreatUI.getInstance().creatObj("sounds/attackSound", this.transform);
            GetComponent<ActionMediator>().animator.SetInteger("type", 10);
            invoke(attack2EffHandler, 0.3f);
        }
        //普攻3
        private void attack3Handler(GameObject obj)
        {
            CreatUI.getInstance().creatObj("sounds/attackSound", this.transform);
            GetComponent<ActionMediator>().animator.SetInteger("type", 11);
            invoke(attack3EffHandler, 0.3f);
        }

        //普攻前特效1
        private void attack1EffHandler(GameObject obj)
        {
            // Effects are parented to the boss's parent and placed 1.5 units in front, on the
            // facing side.
            GameObject gameObject = CreatUI.getInstance().creatObj("eff/dg", this.transform.parent);
            gameObject.transform.eulerAngles = this.transform.eulerAngles;
            gameObject.transform.localScale = new Vector3(2, 2, 2);
            if (this.transform.eulerAngles.y == 0)
            {
                gameObject.transform.position = this.transform.position + new Vector3(1.5f, 0, 0);
            }
            else
            {
                gameObject.transform.position = this.transform.position + new Vector3(-1.5f, 0, 0);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, this.transform);

        }

        //普攻前特效2
        private void attack2EffHandler(GameObject obj)
        {
            // Wider thrust effect, placed 2.5 units in front and yawed -90 or 90 to point along
            // the facing.
            GameObject gameObject = CreatUI.getInstance().creatObj("eff/boss_ci", this.transform.parent);
            gameObject.transform.localScale = new Vector3(4, 4, 4);
            if (this.transform.eulerAngles.y == 0)
            {
                gameObject.transform.position = this.transform.position + new Vector3(2.5f, 0, 0);
                gameObject.transform.eulerAngles = new Vector3(0, -90, 0);
            }
            else
            {
                gameObject.transform.position = this.transform.position + new Vector3(-2.5f, 0, 0);
                gameObject.transform.eulerAngles = new Vector3(0, 90, 0);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, this.transform);
        }

        //普攻前特效3
        private void attack3EffHandler(GameObject obj)
        {
            // Two slash effects at the same spot, the first tilted 60 degrees about x, with one
            // ACTION_ATTACK event for both.
            GameObject gameObject = CreatUI.getInstance().creatObj("eff/dg", this.transform.parent);
            gameObject.transform.eulerAngles = this.transform.eulerAngles + new Vector3(60,0,0);
            gameObject.transform.localScale = new Vector3(2, 2, 2);
            if (this.transform.eulerAngles.y == 0)
            {
                gameObject.transform.position = this.transform.position + new Vector3(1.5f, 0, 0);
            }
            else
            {
                gameObject.transform.position = this.transform.position + new Vector3(-1.5f, 0, 0);
            }
            GameObject gameObject2 = CreatUI.getInstance().creatObj("eff/dg", this.transform.parent);
            gameObject2.transform.eulerAngles = this.transform.eulerAngles;
            gameObject2.transform.localScale = new Vector3(2, 2, 2);
            if (this.transform.eulerAngles.y == 0)
            {
                gameObject2.transform.position = this.transform.position + new Vector3(1.5f, 0, 0);
            }
            else
            {
                gameObject2.transform.position = this.transform.position + new Vector3(-1.5f, 0, 0);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, this.transform);
        }

        //雷远击
        private void leiHandler(GameObject obj)
        {
            // Fires from where the teleport put the boss, above the hero, using the LeiYi
            // component and the name mSkill_9.
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 10);
            GetComponent<LeiYi>().fire(this.transform, "mSkill_9");

        }

        /*以下方法弃用*/
        //警惕
        private void vigilance()
        {
            // The boss is vigilant while within 25 units of the hero's x. On leaving that band it
            // turns toward moveStart, dispatches a move event and records the direction in isBack
            // (1 right, 2 left).
            if (this.transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25 && this.transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25)
            {
                isBack = 0;
                isVigilance = true;
            }
            else
            {
                if (isVigilance)
                {
                    isVigilance = false;
                    if (this.transform.localPosition.x < moveStart)
                    {
                        isBack = 1;
                        this.transform.eulerAngles = new Vector3(0, 0, 0);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, this.transform);
                    }
                    else if (this.transform.localPosition.x > moveStart)
                    {
                        isBack = 2;
                        this.transform.eulerAngles = new Vector3(0, 180, 0);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, this.transform);
                    }
                }
            }
        }

        private void back()
        {
            // Ends the move started by vigilance once moveStart is reached or passed, sending the
            // OVER event for that direction.
            if (isBack == 1 && this.transform.localPosition.x >= moveStart)
            {
                isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, this.transform);
            }
            if (isBack == 2 && this.transform.localPosition.x <= moveStart)
            {
                isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, this.transform);
            }
        }

        private void fineMove()
        {
            // Waits out yingzhi, then walks toward the hero until within 25 units of its x. There
            // it stops and sets animation type 10.
            yingzhi--;
            if (yingzhi > 0)
            {
                return;
            }
            if (this.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
            {
                if (this.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 25)
                {
                    this.transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, this.transform);
                }
                else
                {
                    this.transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, this.transform);
                    GetComponent<ActionMediator>().animator.SetInteger("type", 10);
                }

            }
            else if (this.transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 25)
            {
                this.transform.eulerAngles = new Vector3(0, 180, 0);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, this.transform);
            }
            else
            {
                this.transform.eulerAngles = new Vector3(0, 180, 0);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, this.transform);

                GetComponent<ActionMediator>().animator.SetInteger("type", 10);
            }
        }


        private void chongfengType(GameObject obj)
        {
            // Enters the charge directly with the frame counter reset, skipping the -1 wait that
            // precedes cfHandler.
            attackType = 1;
            chongfengNum = 0;
        }

        



        private void playBossAttack(GameObject obj)
        {
            // Sets the ActionMediator's attackType to 1 and dispatches CTR_ATTACK for this boss.
            GetComponent<ActionMediator>().attackType = 1;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, this.transform);
        }

    }
}
