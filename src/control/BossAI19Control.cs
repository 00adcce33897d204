/*
 * Runs a boss enemy through a loop of four attacks, picking one at random each time the yingzhi
 * countdown in gameUpdate runs out. attackType is the shared state: gameUpdate branches on it on
 * every call, and callbacks scheduled through the base invoke method later change it and restore
 * the countdown. Attacks work by dispatching GlobalEvent messages through the Dispatcher
 * singleton, setting the animator's "type" integer, moving the transform, and spawning effect or
 * skill objects through CreatUI, placed relative to the hero from GamePorxy. Several attacks fade
 * or recolour the wuqi sprite, and the fade steps check its alpha to decide when to stop. Other
 * helpers face the boss toward the hero, or walk it back to moveStart, using a 25-unit x range.
 */
namespace Assets.scripts.control
{
    using Assets.scripts.@global;
    using Assets.scripts.ievent;
    using Assets.scripts.mediators;
    using Assets.scripts.model;
    using System;
    using UnityEngine;

    public class BossAI19Control : BossAIBase
    {
        private int indexTime;
        private int type;
        private int childType;
        private bool isLeft;
        /// <summary>
        /// Home x used by vigilance and back. When the hero leaves range, the boss is sent back
        /// toward this value. It is public, so it can be set on the component.
        /// </summary>
        public float moveStart;
        private bool isVigilance;
        /// <summary>
        /// Return direction used between vigilance and back: 0 means not returning, 1 means walking
        /// right toward moveStart, 2 means walking left toward it.
        /// </summary>
        private int isBack;
        /// <summary>
        /// Idle countdown, lowered once per gameUpdate call while attackType is 0. It is normally
        /// 120 or 180. The huge values 200000 and 12000000 park it until a later callback puts it
        /// back to 120.
        /// </summary>
        private int yingzhi;
        /// <summary>
        /// State read by gameUpdate. -1 waits for a scheduled callback, 0 counts down, 1 dashes, 2
        /// starts the weapon skill, 3 teleports and strikes, 4 fades the weapon.
        /// </summary>
        private int attackType;
        /// <summary>
        /// Call counter for the dash in state 1. It is reset to 0 whenever a new attack is picked.
        /// </summary>
        private int chongfengNum;
        private int skillFoot;
        public GameObject wuqi;
        /// <summary>
        /// Direction of the state-4 fade: true fades wuqi out, false fades it back in.
        /// </summary>
        private bool isXS;
        /// <summary>
        /// Brightness that showWuqi raises in 0.1 steps. It is put back to 0 once it reaches 1, so
        /// the next skill starts dark again.
        /// </summary>
        private float colorNum;
        /// <summary>
        /// Sets up the first idle wait of 120 calls and faces the boss right, since y rotation 0 is
        /// treated as facing right throughout.
        /// </summary>
        public void Start()
        {
            this.yingzhi = 120;
            this.attackType = 0;
            base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        }

        public void OnDestroy()
        {
        }

        protected override void gameUpdate()
        {
            if (!this.isRun)
            {
                return;
            }
            // A dead boss stops choosing and running attacks, although callbacks that are already
            // scheduled are not cancelled here.
            if (base.GetComponent<ActionMediator>().isDead)
            {
                return;
            }
            if (this.attackType == 0)
            {
                this.yingzhi--;
                if (this.yingzhi <= 0)
                {
                    // Range(0, 100) returns 0 to 99, so each quarter has a 25% chance. For
                    // example, 37 picks the weapon skill and 80 picks the fade.
                    int num = UnityEngine.Random.Range(0, 100);
                    if ((num >= 0) && (num < 25))
                    {
                        // -1 matches no branch below, so the boss stands still until cfHandler
                        // switches to the dash.
                        this.attackType = -1;
                        this.shanZi();
                        base.invoke(new Action<GameObject>(this.cfHandler), 0.5f, null);
                    }
                    else if ((num >= 25) && (num < 50))
                    {
                        this.attackType = -1;
                        this.shanWuqiHong();
                        base.invoke(new Action<GameObject>(this.wqSkillHandler), 0.5f, null);
                    }
                    else if ((num >= 50) && (num < 75))
                    {
                        // States 3 and 4 start acting on the next gameUpdate call, with no
                        // scheduled delay.
                        this.attackType = 3;
                    }
                    else
                    {
                        this.attackType = 4;
                        this.isXS = true;
                    }
                    // Resets the dash counter on every pick, so a dash always starts its schedule
                    // from call 1.
                    this.chongfengNum = 0;
                }
            }
            else if (this.attackType == 1)
            {
                // The counter is raised before it is tested, so the first dash call sees 1. That
                // is why the start checks use 1, 101 and 201 rather than 0.
                this.chongfengNum++;
                if (((this.chongfengNum == 1) || (this.chongfengNum == 0x65)) || (this.chongfengNum == 0xc9))
                {
                    base.GetComponent<ActionMediator>().animator.SetInteger("type", 1);
                }
                // Three dash windows: calls 1 to 59, 101 to 159, and 201 to 259. Calls 60 to 100
                // and 160 to 200 are pauses where the boss stays still.
                if (((this.chongfengNum < 60) || ((this.chongfengNum > 100) && (this.chongfengNum < 160))) || ((this.chongfengNum > 200) && (this.chongfengNum < 260)))
                {
                    if (base.transform.eulerAngles.y == 0f)
                    {
                        // Translate works in local space, so the same right vector moves the boss
                        // left when it is rotated 180 on y. The speed is 15 units per second,
                        // scaled by deltaTime.
                        base.transform.Translate((Vector3) ((Vector3.right * 15f) * Time.deltaTime));
                    }
                    else
                    {
                        base.transform.Translate((Vector3) ((Vector3.right * 15f) * Time.deltaTime));
                    }
                }
                // Each dash ends by stopping the run animation and turning around, so the three
                // dashes alternate direction.
                if (((this.chongfengNum == 60) || (this.chongfengNum == 160)) || (this.chongfengNum == 260))
                {
                    base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
                    if (base.transform.eulerAngles.y == 0f)
                    {
                        base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    }
                    else
                    {
                        base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                }
                // After the third dash the boss jumps, and 180 idle calls follow. jumpOver then
                // pushes it down and forward and lands it through jidi.
                if (this.chongfengNum == 260)
                {
                    this.attackType = 0;
                    this.yingzhi = 180;
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, base.transform);
                    base.invoke(new Action<GameObject>(this.jumpOver), 0.4f, null);
                }
            }
            else
            {
                if (this.attackType == 2)
                {
                    // Faces the hero before the skill starts: y rotation 0 if the boss is left of
                    // the hero, 180 otherwise.
                    if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
                    {
                        base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    }
                    base.GetComponent<ActionMediator>().isSkill = false;
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, base.transform);
                    // Hides the weapon by zeroing only its alpha and keeping its rgb. showWuqi
                    // later restores alpha 1 and ramps rgb up from black.
                    this.wuqi.GetComponent<SpriteRenderer>().color = new UnityEngine.Color(this.wuqi.GetComponent<SpriteRenderer>().color.r, this.wuqi.GetComponent<SpriteRenderer>().color.g, this.wuqi.GetComponent<SpriteRenderer>().color.b, 0f);
                    base.invoke(new Action<GameObject>(this.playBossSkill), 0.8f, null);
                    base.invoke(new Action<GameObject>(this.showWuqi), 2f, null);
                    this.attackType = 0;
                    // Parks the countdown at 200000 so no new attack is picked while the skill
                    // plays. showWuqi resets it to 120 when the weapon is fully bright.
                    this.yingzhi = 0x30d40;
                    return;
                }
                if (this.attackType == 3)
                {
                    this.attackType = 0;
                    this.yingzhi = 120;
                    // The vanish effect is placed at the old position before the teleport.
                    // skillBack does the reverse and places its effect after the move.
                    GameObject obj2 = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent, false, Vector3.zero);
                    obj2.transform.eulerAngles = base.transform.eulerAngles;
                    obj2.transform.localScale = new Vector3(2f, 2f, 2f);
                    obj2.transform.localPosition = base.transform.localPosition;
                    // A coin flip picks the side. At hero x + 4 the boss faces left (180), and at
                    // hero x - 4 it faces right (0), so it always faces the hero.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                        base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(4f, 0f, 0f);
                    }
                    else
                    {
                        base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                        base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition - new Vector3(4f, 0f, 0f);
                    }
                    base.invoke(new Action<GameObject>(this.attackHandler), 0.5f, null);
                }
                else if (this.attackType == 4)
                {
                    // Called on every gameUpdate while in state 4. wuqiRemove and wuqiShow each
                    // change alpha by 0.1, so each fade takes about ten calls.
                    if (this.isXS)
                    {
                        this.wuqiRemove();
                    }
                    else
                    {
                        this.wuqiShow();
                    }
                }
            }
        }

        /// <summary>
        /// Scheduled 0.5 after the dash pick. It releases the -1 wait, and the dash begins on the
        /// next gameUpdate.
        /// </summary>
        private void cfHandler(GameObject obj)
        {
            this.attackType = 1;
        }

        private void wqSkillHandler(GameObject obj)
        {
            this.attackType = 2;
        }

        /// <summary>
        /// Unity Color subtraction does not clamp, so alpha steps down from 1 until the &lt;= 0
        /// test passes. Only then does the ground skill fire.
        /// </summary>
        private void wuqiRemove()
        {
            this.wuqi.GetComponent<SpriteRenderer>().color -= new UnityEngine.Color(0f, 0f, 0f, 0.1f);
            if (this.wuqi.GetComponent<SpriteRenderer>().color.a <= 0f)
            {
                this.attackType = 0;
                // Parks the countdown at 12000000 while the boss is in state 0. wuqiShowHandler
                // switches back to state 4 after 1.2 so the fade-in can run.
                this.yingzhi = 0xb71b00;
                this.playBossSkill2(null);
                base.invoke(new Action<GameObject>(this.zpHandler), 1f, null);
                base.invoke(new Action<GameObject>(this.wuqiShowHandler), 1.2f, null);
            }
        }

        /// <summary>
        /// Sends ZHENGPING with 20, timed at 1 after the skill object is created.
        /// </summary>
        private void zpHandler(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
        }

        private void wuqiShow()
        {
            // Once alpha reaches 1, the fade-in ends and the normal 120-call wait before the next
            // pick begins.
            this.wuqi.GetComponent<SpriteRenderer>().color += new UnityEngine.Color(0f, 0f, 0f, 0.1f);
            if (this.wuqi.GetComponent<SpriteRenderer>().color.a >= 1f)
            {
                this.attackType = 0;
                this.yingzhi = 120;
            }
        }

        /// <summary>
        /// Returns to state 4 with isXS false, so gameUpdate calls wuqiShow instead of wuqiRemove.
        /// </summary>
        private void wuqiShowHandler(GameObject obj = null)
        {
            this.attackType = 4;
            this.isXS = false;
        }

        /// <summary>
        /// Spawns skill_21 under the hero's x at y -10, rotated 180 on z, and plays its sound.
        /// </summary>
        private void playBossSkill2(GameObject obj = null)
        {
            GameObject target = CreatUI.getInstance().creatObj("skill/skill_21", base.transform, false, Vector3.zero);
            // The object is created as a child of the boss and then moved to the boss's parent, so
            // it stays in place after the boss moves.
            target.transform.parent = base.transform.parent;
            target.name = "mSkill_21";
            target.transform.localPosition = new Vector3(GamePorxy.getInstance().myHero.transform.localPosition.x, -10f, 0f);
            target.transform.eulerAngles = new Vector3(0f, 0f, 180f);
            target.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            // Copies the boss's at value onto the skill's SkillMediator.
            target.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
            CreatUI.getInstance().creatObj("sounds/jcdSound", base.transform, false, Vector3.zero);
        }

        /// <summary>
        /// Turns toward the hero again after the 0.5 wait, in case the hero has moved past the
        /// boss. It then starts attack animation 9, and the effect follows 0.3 later.
        /// </summary>
        private void attackHandler(GameObject obj)
        {
            if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
            {
                base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
            }
            CreatUI.getInstance().creatObj("sounds/attackSound", base.transform, false, Vector3.zero);
            base.GetComponent<ActionMediator>().animator.SetInteger("type", 9);
            base.invoke(new Action<GameObject>(this.attackEffHandler), 0.3f, null);
        }

        private void attackEffHandler(GameObject obj)
        {
            // The effect is placed 1.5 units in front of the boss, on the side it faces, at double
            // scale. ACTION_ATTACK is sent, and the animator returns to type 0.
            GameObject target = CreatUI.getInstance().creatObj("eff/dg", base.transform.parent, false, Vector3.zero);
            target.transform.eulerAngles = base.transform.eulerAngles;
            target.transform.localScale = new Vector3(2f, 2f, 2f);
            if (base.transform.eulerAngles.y == 0f)
            {
                target.transform.position = base.transform.position + new Vector3(1.5f, 0f, 0f);
            }
            else
            {
                target.transform.position = base.transform.position + new Vector3(-1.5f, 0f, 0f);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, base.transform);
            base.GetComponent<ActionMediator>().animator.SetInteger("type", 0);
        }

        /// <summary>
        /// Ends the jump: the boss is pushed down with 1500 and sideways with 1500 in its facing
        /// direction, and jidi runs 0.3 later to make the landing hit.
        /// </summary>
        private void jumpOver(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, base.transform);
            base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
            base.GetComponent<Rigidbody2D>().AddForce((Vector2) (Vector3.down * 1500f));
            if (base.transform.eulerAngles.y == 0f)
            {
                base.GetComponent<Rigidbody2D>().AddForce((Vector2) (Vector3.right * 1500f));
            }
            else
            {
                base.GetComponent<Rigidbody2D>().AddForce((Vector2) (Vector3.left * 1500f));
            }
            base.invoke(new Action<GameObject>(this.jidi), 0.3f, null);
        }

        private void jidi(GameObject obj)
        {
            // Calls Sleep and then WakeUp on the rigidbody back to back before the landing effect.
            base.GetComponent<Rigidbody2D>().Sleep();
            base.GetComponent<Rigidbody2D>().WakeUp();
            // The landing effect is placed 1 unit below the boss, stretched to 4 on x, and turned
            // -90 on x. ZHENGPING 20 is sent, as in the other ground hits.
            GameObject target = CreatUI.getInstance().creatObj("skill/skill_13", base.transform.parent, false, Vector3.zero);
            if (base.transform.eulerAngles.y == 0f)
            {
                target.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 1f, 0f);
            }
            else
            {
                target.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 1f, 0f);
            }
            target.transform.localScale = new Vector3(4f, 2f, 2f);
            target.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
        }

        /// <summary>
        /// Calls itself every 0.05, raising rgb by 0.1 each time, so the weapon brightens from
        /// black to white over roughly ten steps. Only then does the countdown resume at 120.
        /// </summary>
        private void showWuqi(GameObject obj)
        {
            this.colorNum += 0.1f;
            this.wuqi.GetComponent<SpriteRenderer>().color = new UnityEngine.Color(this.colorNum, this.colorNum, this.colorNum, 1f);
            if (this.colorNum >= 1f)
            {
                this.attackType = 0;
                this.yingzhi = 120;
                this.colorNum = 0f;
            }
            else
            {
                base.invoke(new Action<GameObject>(this.showWuqi), 0.05f, null);
            }
        }

        /// <summary>
        /// Doubles the weapon scale and sets attackFW to 10. It sends the attack events, places the
        /// ground effect 0.5 later, and undoes both changes through attackBack2 after 1.
        /// </summary>
        private void changeBigHandler(GameObject obj)
        {
            this.wuqi.transform.localScale = new Vector3(2f, 2f, 2f);
            base.GetComponent<ActionMediator>().attackFW = 10f;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, base.transform);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, base.transform);
            base.invoke(new Action<GameObject>(this.attackEff), 0.5f, null);
            base.invoke(new Action<GameObject>(this.attackBack2), 1f, null);
        }

        private void attackEff(GameObject obj)
        {
            // Like jidi's effect, but shifted 2 units in the facing direction and stretched to 6
            // on x.
            GameObject target = CreatUI.getInstance().creatObj("skill/skill_13", base.transform.parent, false, Vector3.zero);
            if (base.transform.eulerAngles.y == 0f)
            {
                target.transform.position = new Vector3(base.transform.position.x + 2f, base.transform.position.y - 1f, 0f);
            }
            else
            {
                target.transform.position = new Vector3(base.transform.position.x - 2f, base.transform.position.y - 1f, 0f);
            }
            target.transform.localScale = new Vector3(6f, 2f, 2f);
            target.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING, 20);
        }

        /// <summary>
        /// Puts attackFW back to 6.5 and passes the weapon to the base changeScene with
        /// changeSmallHandler, which sets the weapon scale back to 1.
        /// </summary>
        private void attackBack2(GameObject obj)
        {
            base.GetComponent<ActionMediator>().attackFW = 6.5f;
            base.changeScene(this.wuqi, 1, 0.05f, 20, new Action<GameObject>(this.changeSmallHandler));
        }

        private void changeSmallHandler(GameObject obj)
        {
            this.wuqi.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// Restores state 0, a 120-call wait, layer 1, gravity scale 3 and a solid collider, then
        /// teleports beside the hero the same way state 3 does. The follow-up strike comes 0.5
        /// later.
        /// </summary>
        private void skillBack(GameObject obj)
        {
            this.attackType = 0;
            this.yingzhi = 120;
            base.gameObject.layer = 1;
            base.GetComponent<Rigidbody2D>().gravityScale = 3f;
            base.GetComponent<BoxCollider2D>().isTrigger = false;
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition + new Vector3(4f, 0f, 0f);
            }
            else
            {
                base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                base.transform.localPosition = GamePorxy.getInstance().myHero.transform.localPosition - new Vector3(4f, 0f, 0f);
            }
            // Unlike state 3, this effect is placed after the move, at the new position.
            GameObject target = CreatUI.getInstance().creatObj("eff/boss_remove", base.transform.parent, false, Vector3.zero);
            target.transform.eulerAngles = base.transform.eulerAngles;
            target.transform.localScale = new Vector3(2f, 2f, 2f);
            target.transform.localPosition = base.transform.localPosition;
            base.invoke(new Action<GameObject>(this.attack1Handler), 0.5f, null);
        }

        private void playBossSkill(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, base.transform);
        }

        /// <summary>
        /// Animator type 9, then a larger strike effect 0.5 later.
        /// </summary>
        private void attack1Handler(GameObject obj)
        {
            base.GetComponent<ActionMediator>().animator.SetInteger("type", 9);
            base.invoke(new Action<GameObject>(this.attack1EffHandler), 0.5f, null);
        }

        /// <summary>
        /// Animator type 10, then the thrust effect 0.8 later.
        /// </summary>
        private void attack2Handler(GameObject obj)
        {
            base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
            base.invoke(new Action<GameObject>(this.attack2EffHandler), 0.8f, null);
        }

        private void attack1EffHandler(GameObject obj)
        {
            // Triple-scale strike effect placed 2 units ahead on the facing side, followed by
            // ACTION_ATTACK.
            GameObject target = CreatUI.getInstance().creatObj("eff/dg", base.transform.parent, false, Vector3.zero);
            target.transform.eulerAngles = base.transform.eulerAngles;
            target.transform.localScale = new Vector3(3f, 3f, 3f);
            if (base.transform.eulerAngles.y == 0f)
            {
                target.transform.position = base.transform.position + new Vector3(2f, 0f, 0f);
            }
            else
            {
                target.transform.position = base.transform.position + new Vector3(-2f, 0f, 0f);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, base.transform);
        }

        private void attack2EffHandler(GameObject obj)
        {
            // A six-scale effect 4 units ahead. Its y rotation is -90 when the boss faces right
            // and 90 when it faces left.
            GameObject target = CreatUI.getInstance().creatObj("eff/boss_ci", base.transform.parent, false, Vector3.zero);
            target.transform.localScale = new Vector3(6f, 6f, 6f);
            if (base.transform.eulerAngles.y == 0f)
            {
                target.transform.position = base.transform.position + new Vector3(4f, 0f, 0f);
                target.transform.eulerAngles = new Vector3(0f, -90f, 0f);
            }
            else
            {
                target.transform.position = base.transform.position + new Vector3(-4f, 0f, 0f);
                target.transform.eulerAngles = new Vector3(0f, 90f, 0f);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, base.transform);
        }

        /// <summary>
        /// Within 25 units of the hero's x (both ends inclusive), the boss is marked alert. When
        /// the hero first leaves that band, it is sent back toward moveStart. If it already stands
        /// exactly at moveStart, isBack is left as it is.
        /// </summary>
        private void vigilance()
        {
            if ((base.transform.localPosition.x >= (GamePorxy.getInstance().myHero.transform.localPosition.x - 25f)) && (base.transform.localPosition.x <= (GamePorxy.getInstance().myHero.transform.localPosition.x + 25f)))
            {
                this.isBack = 0;
                this.isVigilance = true;
            }
            else if (this.isVigilance)
            {
                this.isVigilance = false;
                // Example: with moveStart 50 and the boss at 20, isBack becomes 1, the boss faces
                // right, and CTR_RIGHT is sent. back stops it once x reaches 50.
                if (base.transform.localPosition.x < this.moveStart)
                {
                    this.isBack = 1;
                    base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, base.transform);
                }
                else if (base.transform.localPosition.x > this.moveStart)
                {
                    this.isBack = 2;
                    base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, base.transform);
                }
            }
        }

        /// <summary>
        /// Both checks run in order, but the first one resets isBack to 0, so at most one stop
        /// event is sent per call.
        /// </summary>
        private void back()
        {
            if ((this.isBack == 1) && (base.transform.localPosition.x >= this.moveStart))
            {
                this.isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, base.transform);
            }
            if ((this.isBack == 2) && (base.transform.localPosition.x <= this.moveStart))
            {
                this.isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, base.transform);
            }
        }

        /// <summary>
        /// Once yingzhi reaches 0 it is not reset, so this steers on every later call. The boss
        /// walks toward the hero while it is more than 25 away, and stops with animator type 10
        /// inside that range.
        /// </summary>
        private void fineMove()
        {
            this.yingzhi--;
            if (this.yingzhi <= 0)
            {
                // Example: with the hero at 0 and the boss at -30, CTR_RIGHT is sent. At -10, the
                // boss gets CTR_RIGHT_OVER and type 10. A boss exactly at the hero's x takes the
                // left-side branch.
                if (base.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x)
                {
                    if (base.transform.localPosition.x < (GamePorxy.getInstance().myHero.transform.localPosition.x - 25f))
                    {
                        base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, base.transform);
                    }
                    else
                    {
                        base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, base.transform);
                        base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
                    }
                }
                else if (base.transform.localPosition.x > (GamePorxy.getInstance().myHero.transform.localPosition.x + 25f))
                {
                    base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, base.transform);
                }
                else
                {
                    base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, base.transform);
                    base.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
                }
            }
        }
    }
}
