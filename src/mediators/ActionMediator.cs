/*
 * Drives one 2D character, either the player's hero (isMy) or an enemy, by reacting to global
 * Dispatcher events and to physics collisions. Control events carry the target transform in their
 * data, and each handler first compares it with its own transform, so one broadcast reaches only
 * the named character. Handlers mostly flip state flags; gameUpdate then turns those flags into
 * movement, jump lift, dashes, knockback and fades on each update. Melee events, body contact and
 * skill objects all send damage into subHp, which copies hero and boss health into the GamePorxy
 * singleton. OnDestroy must remove exactly the listeners Start adds.
 */
using Assets.FantasyHeroes.Scripts;
using Assets.scripts.control;
using Assets.scripts.global;
using Assets.scripts.ievent;
using Assets.scripts.model;
using Assets.scripts.skill;
using UnityEngine;


namespace Assets.scripts.mediators
{
    /// <summary>
    /// Character controller shared by the hero and by enemies. The animator integer "type" picks
    /// the clip: 0 when standing still, 1 while running, 5 while charging a dash, 6 when hit, 7 on
    /// death, 8 on jumping, and 3, 9, 10 or 11 for attacks.
    /// </summary>
    public class ActionMediator : GameBaseMediator
    {
        public bool isMy;//是否是主角
        /// <summary>
        /// Defaults to true, so an ordinary enemy must have it cleared. While set, Start publishes
        /// hp as the boss values, and subHp requires a BossAIBase component on the same object.
        /// </summary>
        public bool isBoss = true;//是否是Boss
        /// <summary>
        /// nowSpeed grows by 0.002 on each moving update and is clamped to maxSpeed. It drops back
        /// to minSpeed once both directions are released. With the 0.1 defaults for all three, the
        /// speed never actually changes.
        /// </summary>
        public float minSpeed = 0.1f;//最低速度
        public float maxSpeed = 0.1f;//最高速度
        public float nowSpeed = 0.1f;//当前速度
        public int id;//角色ID
        public int hp;//当前血量
        public int chaos;//当前混沌值
        /// <summary>
        /// Cap for the dash force that xlLong grows while charging. Growth per update is chaosLang
        /// / 100 in integer division, so a value of 650 grows the force by 6.
        /// </summary>
        public int chaosLang;//最大混沌蓝
        public int maxChaos;//最大混沌值
        /// <summary>
        /// For an enemy, this is what the hero loses on a melee or contact hit. Melee damage dealt
        /// to enemies reads heroVO.at instead. This value is also passed to SkillCreat when a skill
        /// starts.
        /// </summary>
        public int at;//攻击力
        /// <summary>
        /// Held-direction flags. They are set on press and cleared on release even during an attack
        /// or hurt state, so movement resumes by itself once heroRunBack runs.
        /// </summary>
        private bool isLeft;
        private bool isRight;
        /// <summary>
        /// Rising phase of a jump. While it is true, heroRun adds upward force on every update, for
        /// at most jumpNumConst updates or until the jump control is released.
        /// </summary>
        private bool isJump;
        /// <summary>
        /// Direction chosen at takeoff, or forced by a wall jump or a dash. heroRun uses it for
        /// sideways drift during the rising phase.
        /// </summary>
        private bool isLeftJump;
        private bool isRightJump;
        /// <summary>
        /// Set by side contact in collFloor and cleared only on landing. While true, heroRun skips
        /// air drift and the next jump takes the wall-jump path.
        /// </summary>
        private bool isZQ;//是否在墙上
        /// <summary>
        /// Cleared at every jump. It is restored by floor or wall contact, or right after a ground
        /// jump when mayJumpNum is above zero.
        /// </summary>
        private bool isMayJump = true;//是否允许二次跳
        /// <summary>
        /// Number of updates a jump keeps pushing upward: with jumpHight at 170, a held jump gets
        /// seven pushes of 170.
        /// </summary>
        private int jumpNumConst = 7;//弹跳次数
        public float jumpHight = 170f;//跳跃起跳的高度
        private int jumpNum;//当前弹跳次数
        /// <summary>
        /// Airborne flag. It is set by jumps, by fall detection in xiazhui and at the end of a
        /// dash, and cleared by floor contact in collFloor and OnCollisionStay2D.
        /// </summary>
        private bool isFly;
        /// <summary>
        /// Set by attackHandler and cleared by attackOverHandler. It blocks new attacks, jumps and
        /// ground movement. On an enemy, it also stops hits from playing the hurt clip or pushing
        /// it back.
        /// </summary>
        private bool isAttack;
        public bool isHurt;//是否处于受伤状态
        public bool isDead;//是否死亡
        private bool isXLLeft;//正在向左释放混沌冲刺
        /// <summary>
        /// Charging flag for a leftward dash. It is raised by the right-dash control and turned
        /// into isXLLeft when that control is released; isMayXLRight mirrors this for the left-dash
        /// control.
        /// </summary>
        private bool isMayXLLeft;
        private bool isXLRight;//正在向右释放混沌冲刺
        private bool isMayXLRight;
        /// <summary>
        /// Horizontal force that heroXLRun applies on each dash update. It is reset to 300 when
        /// charging begins and raised by xlLong toward chaosLang.
        /// </summary>
        private float xlLeftWidth = 300f;//当前混沌冲刺的距离
        private float xlRightWidth = 300f;//当前混沌冲刺的距离
        /// <summary>
        /// Dash length in updates. heroXLRun increments xlNum first, pushes while it is below 10
        /// and ends the dash when it reaches 10, which gives nine pushes.
        /// </summary>
        private int xlNumConst = 10;//混沌冲刺的次数
        /// <summary>
        /// Set on the hero by xlAttack. The next enemy struck reads it from the hero in
        /// actionAttackHandler, applies the chaos bonuses once and clears it.
        /// </summary>
        public bool isXLAttack = false;//一次混沌冲刺是否有攻击过
        private int xlNum;//当前第几次释放混沌冲刺
        public bool isSkill;//如果正在释放技能则不让攻击
        public int useSkillId;//当前使用的技能ID
        public Animator animator;//播放当前动画的组件
        public GameObject w_animation;//闪烁和动画的组件
        public float attackFW = 5f;//攻击的范围
        /// <summary>
        /// Local y seen on the previous update. xiazhui compares against it to detect a fall, and
        /// landing resets it to the current height.
        /// </summary>
        private float downY;//下去的高度
        private bool isXiazhui;//是否下坠中，如果下坠中与左右走不冲突
        private GameObject xlEff;//混沌冲刺中的气弹

        public DebufMediator debufMediator;//负面效果管理器
        public GameObject shadow;//阴影组件
        /// <summary>
        /// 0 means no knockback, 1 pushes left and 2 pushes right. fantan sets it, and
        /// deAttackJTHandler counts it down with jtNum.
        /// </summary>
        private int deAttackJT;//被攻击带来的击退
        private int jtNum;//当前击退次数
        /// <summary>
        /// Force added on each knockback update, so a normal knockback is eight pushes of 400 and
        /// the id 7 case is sixteen.
        /// </summary>
        public int jtPow = 400;//击退的力度
        public int attackType = 1;//攻击类型
        public int dropItemId;//掉落的道具ID
        public int dropChaosNum = 1;//掉落混沌值的个数
        /// <summary>
        /// Counts running updates for the hero. Starting at 20, the first footstep plays after 10
        /// updates, then one every 30.
        /// </summary>
        private int foodIndex = 20;//脚步声
        /// <summary>
        /// While true, subHp ignores all damage. The hero sets it when a boss dies, and noWD clears
        /// it.
        /// </summary>
        private bool isWD;//无敌表现
        /// <summary>
        /// Air jumps still allowed. It is 1 for a hero whose heroVO.isFK is set, at Start and again
        /// on landing; otherwise it stays at the default 0.
        /// </summary>
        private int mayJumpNum;
        /// <summary>
        /// Fade level used by bossDeath, lowered by 0.02 per update starting from 1.
        /// </summary>
        private float alpha = 1f;
        /// <summary>
        /// Once true, bossDeath fades this object out and destroys it. Nothing in this class sets
        /// it.
        /// </summary>
        public bool isRemoveBoss;
        public void Start()
        {
            // The hero copies health, chaos and skill values from heroVO, and chaos starts full at
            // maxChaos.
            if (isMy)
            {
                hp = GamePorxy.getInstance().heroVO.hp;
                chaos = GamePorxy.getInstance().heroVO.maxChaos;
                chaosLang = GamePorxy.getInstance().heroVO.chaosLang;
                maxChaos = GamePorxy.getInstance().heroVO.maxChaos;
                // The value from GamePorxy is stored one lower and later passed to
                // SkillCreat.creat unchanged.
                useSkillId = GamePorxy.getInstance().useSkillId - 1;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CAMERA_INIT);
                // With isFK set, the hero gets one air jump; enemies keep mayJumpNum at 0.
                if (GamePorxy.getInstance().heroVO.isFK)
                {
                    mayJumpNum = 1;
                }
            }
            else
            {
                // Enemies register through pushEnemy; xlAttack later scans GamePorxy.enemyDic for
                // dash hits.
                GamePorxy.getInstance().pushEnemy(this.gameObject);
            }
            // A boss starts both boss values at its current hp, so bossHP equals bossMaxHP at the
            // start.
            if (isBoss)
            {
                GamePorxy.getInstance().bossHP = hp;
                GamePorxy.getInstance().bossMaxHP = hp;
                GamePorxy.getInstance().bossId = id;
            }

            // Each character owns its own DebufMediator, built on its transform. gameUpdate ticks
            // it, and skill hits feed it debuff ids.
            debufMediator = new DebufMediator(transform);

            // The hero's animator sits on w_animation, while an enemy's comes from the Animator
            // object of its Character component.
            if (isMy)
            {
                animator = w_animation.GetComponent<Animator>();
            }
            else
            {
                animator = GetComponent<Character>().Animator.GetComponent<Animator>();
            }
            // Seeds the fall detector with the starting height. If the field were left at 0, a
            // character placed below y 0 would count as falling on the first update.
            downY = transform.localPosition.y;

            // Every instance subscribes to every event. The transform checks inside the handlers,
            // not the subscription, decide which character responds.
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_LEFT, moveLeftHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_LEFT_OVER, moveLeftOverHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_RIGHT, moveRightHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_RIGHT_OVER, moveRightOverHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_LEFT_XL, moveLeftXLHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_LEFT_XL_OVER, moveLeftXLOverHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_RIGHT_XL, moveRightXLHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_RIGHT_XL_OVER, moveRightXLOverHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_JUMP, moveJumpHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_JUMP_OVER, moveJumpOverHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_SKILL_START, skillStartHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.SKILL_OVER, skillOverHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_ATTACK, attackHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.ACTION_ATTACK, actionAttackHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.MY_ATTACK_OK, myAttackOKHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CHANGE_SKILL, changeSkillHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.REMOVE_BOSS_HP, bossDeathHandler);
        }
        public void OnDestroy()
        {
            // The hero's remaining hp is written back to heroVO, so the value outlives this
            // object.
            if (isMy)
            {
                GamePorxy.getInstance().heroVO.hp = hp;
            }

            // Removes the same listeners Start added. The two lists must be changed together when
            // an event is added or dropped.
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_LEFT, moveLeftHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_LEFT_OVER, moveLeftOverHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_RIGHT, moveRightHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_RIGHT_OVER, moveRightOverHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_LEFT_XL, moveLeftXLHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_LEFT_XL_OVER, moveLeftXLOverHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_RIGHT_XL, moveRightXLHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_RIGHT_XL_OVER, moveRightXLOverHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_JUMP, moveJumpHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_JUMP_OVER, moveJumpOverHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_SKILL_START, skillStartHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SKILL_OVER, skillOverHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_ATTACK, attackHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.ACTION_ATTACK, actionAttackHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.MY_ATTACK_OK, myAttackOKHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CHANGE_SKILL, changeSkillHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.REMOVE_BOSS_HP, bossDeathHandler);
        }
        private void bossDeathHandler(GEvent evt)
        {
            // REMOVE_BOSS_HP is dispatched by subHp when a boss dies. Only the hero reacts: it
            // ignores damage and sets Time.timeScale to 0.5 until noWD runs, which is handed to
            // invoke with 2.
            if (isMy)
            {
                isWD = true;
                Time.timeScale = 0.5f;
                invoke(noWD, 2f);
            }
        }
        private void noWD(GameObject obj)
        {
            // Undoes bossDeathHandler: it restores a time scale of 1 and lets subHp apply damage
            // again.
            Time.timeScale = 1f;
            isWD = false;
        }
        private void changeSkillHandler(GEvent evt)
        {
            // Refills chaos and reloads its limits from heroVO. The event has no target check, so
            // every instance, enemies included, takes the hero's values.
            chaos = GamePorxy.getInstance().heroVO.maxChaos;
            chaosLang = GamePorxy.getInstance().heroVO.chaosLang;
            maxChaos = GamePorxy.getInstance().heroVO.maxChaos;
        }
        //设置透明度
        public void setAlpha(Transform t, float alpha)
        {
            // Recursively sets alpha on this transform's SpriteRenderer, if it has one, and on
            // every descendant, keeping each renderer's own RGB.
            if (t.GetComponent<SpriteRenderer>())
            {
                Color c = t.GetComponent<SpriteRenderer>().color;
                t.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, alpha);
            }
            int num = t.childCount;
            for (int i = 0; i < num; i++)
            {
                Transform ct = t.GetChild(i);
                setAlpha(ct, alpha);
            }
        }
        //开始攻击的操作
        private void skillStartHandler(GEvent str)
        {
            // Starts the current skill for the targeted character unless it is dead or a skill is
            // already running. isSkill is set only when SkillCreat.creat reports success, and it
            // stays set until SKILL_OVER names this transform.
            if (isDead || (object)this.transform != str.data)
                return;
            if (isSkill)
                return;
            if (SkillCreat.getInstance().creat(useSkillId, transform, isMy, at))
            {
                isSkill = true;
            }
        }
        private void skillOverHandler(GEvent str)
        {
            // Only the skill owner named in the event clears its casting flag.
            if ((Transform)str.data != this.transform)
                return;
            isSkill = false;
        }
        private void actionAttackHandler(GEvent str)
        {
            // ACTION_ATTACK carries the attacker's transform and reaches every character. The
            // attacker skips its own event, the hero reacts to any attacker, and an enemy reacts
            // only to the hero.
            if (isDead || (object)transform == str.data)
                return;
            if (isMy)
            {//如果是自己
                Transform attack = (Transform)str.data;
                // isAttackFW decides whether the attacker's reach covers this character.
                if (!isAttackFW(attack, transform))
                    return;//是否攻击到我
                // Layer 2 marks the hero's invulnerable window, set by subHp and by enemy skill
                // contact and reset to layer 1 by wudi.
                if (this.gameObject.layer == 2)
                    return;
                GameObject effObj1 = CreatUI.getInstance().creatObj("eff/mDead", transform.parent);
                effObj1.transform.eulerAngles = this.transform.eulerAngles;
                effObj1.transform.position = this.transform.position;
                effObj1.transform.localScale = new Vector3(3f, 3f, 3f);

                // The hero loses the attacker's at and is pushed away from it.
                subHp(attack.gameObject.GetComponent<ActionMediator>().at, false);

                fantan(attack);
            }
            else
            {//如果是怪物
                // Only the hero's swing hurts an enemy, and the hit uses the hero's stats.
                if ((object)GamePorxy.getInstance().myHero.transform != str.data || !isAttackFW(GamePorxy.getInstance().myHero.transform, transform))
                    return;
                if (this.gameObject.layer == 2)
                    return;

                GameObject effObj1 = CreatUI.getInstance().creatObj("eff/hit", transform.parent);
                effObj1.transform.eulerAngles = this.transform.eulerAngles;
                effObj1.transform.position = this.transform.position;
                effObj1.transform.localScale = new Vector3(2f, 2f, 2f);
                // Random.Range with int bounds excludes the upper bound, so index runs from 0 to
                // 99 and a roll below bj happens bj times in 100.
                int index = Random.Range(0, 100);
                int hurt = GamePorxy.getInstance().heroVO.at;
                int bj = GamePorxy.getInstance().heroVO.bj;
                int xx = GamePorxy.getInstance().heroVO.xx;
                int xxNum = 0;
                bool isCJ = false;
                // A dash hit adds chaosAdd to the damage and chaosBJ to the threshold, and marks
                // the damage number as a dash hit. Clearing the hero's flag limits this bonus to
                // one enemy.
                if (GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().isXLAttack)
                {
                    hurt += GamePorxy.getInstance().heroVO.chaosAdd;
                    bj += GamePorxy.getInstance().heroVO.chaosBJ;
                    isCJ = true;
                    GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().isXLAttack = false;
                }
                // The doubled branch doubles damage and adds bjxx to the heal percent. With hurt
                // 50, xx 10 and bjxx 5, it deals 100 damage and heals 50*2*15/100 = 15; the plain
                // branch deals 50 and heals 5. Integer division drops fractions, so hurt 9 with xx
                // 10 heals 0.
                if (index < bj)
                {//如果暴击
                    xx += GamePorxy.getInstance().heroVO.bjxx;
                    xxNum = hurt * 2 * xx / 100;
                    subHp(hurt * 2, false, true, false, isCJ);
                }
                else
                {
                    xxNum = hurt * xx / 100;
                    subHp(hurt, false, false, false, isCJ);
                }
                //如果英雄有负面状态
                if (GamePorxy.getInstance().heroVO.isAtFire)
                {
                    // Each heroVO flag applies its own debuff id to this enemy, checked
                    // independently: 1, 2 and 10.
                    debufMediator.skillDeBuf(1);
                }
                if (GamePorxy.getInstance().heroVO.isAtBing)
                {
                    debufMediator.skillDeBuf(2);
                }
                if (GamePorxy.getInstance().heroVO.isAtDu)
                {
                    debufMediator.skillDeBuf(10);
                }

                // Heals the hero by the computed amount, clamped to heroVO.maxHp, and syncs
                // heroVO.hp before CHANGE_HP is dispatched.
                if (xxNum > 0)
                {
                    GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp += xxNum;
                    if (GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp > GamePorxy.getInstance().heroVO.maxHp)
                    {
                        GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp = GamePorxy.getInstance().heroVO.maxHp;
                    }
                    GamePorxy.getInstance().heroVO.hp = GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp;
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_HP);
                }

                // Tells the hero that a hit landed, so an airborne hero bounces upward in
                // myAttackOKHandler.
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.MY_ATTACK_OK, transform);
                // An enemy in the middle of its own attack keeps its place; otherwise it is
                // knocked back away from the hero.
                if (!isAttack)
                {
                    fantan(GamePorxy.getInstance().myHero.transform);
                }
            }
        }
        private void myAttackOKHandler(GEvent str)
        {
            // Runs on the hero for each landed melee hit. If airborne, it ends the rising jump,
            // stops the body and adds a fixed upward push of 500, so the hero bounces off the
            // enemy.
            if (!isMy)
                return;
            if (isFly)
            {
                isJump = false;
                isLeftJump = false;
                isRightJump = false;
                GetComponent<Rigidbody2D>().Sleep();
                GetComponent<Rigidbody2D>().AddForce(Vector3.up * 500f);
            }
        }
        //反弹
        private void fantan(Transform traget)
        {
            // Knockback away from traget. If this character is left of it, it is pushed left for 8
            // updates (deAttackJT 1); otherwise it is pushed right (2). With self at x 3 and the
            // target at x 5, the pushes go left.
            GetComponent<Rigidbody2D>().Sleep();
            if (this.transform.localPosition.x < traget.localPosition.x)
            {
                deAttackJT = 1;
                jtNum = 8;
            }
            else
            {
                deAttackJT = 2;
                jtNum = 8;
            }

            ActionMediator tragetMediator = traget.GetComponent<ActionMediator>();
            // When the hero is knocked back from a target with id 7, it gets double the knockback
            // updates and an extra upward push of 1000. The null check covers targets that carry
            // no ActionMediator.
            if (isMy && tragetMediator != null && tragetMediator.id == 7)
            {//如果是打凡德卡顿，被反力一次
                jtNum = 16;
                GetComponent<Rigidbody2D>().AddForce(Vector3.up * 1000f);
            }
            // Clearing the jump flags stops heroRun's upward force and drift, so an active jump
            // does not work against the knockback.
            isJump = false;
            isLeftJump = false;
            isRightJump = false;
        }
        //是否攻射到谁
        private bool isAttackFW(Transform attack, Transform deAttack)
        {
            // Height check first. It fails if the target's local y is more than 5 above the
            // attacker's local y, or if the target's world y is more than 5 below it.
            if (deAttack.localPosition.y > (attack.localPosition.y + 5f) || deAttack.position.y < attack.localPosition.y - 5f)
                return false;
            // Reach follows the attacker's facing, which must be exactly 0 or 180 degrees. An
            // attacker facing right at x 10 with attackFW 5 hits targets in (10, 15]; a target at
            // the same x is never hit.
            if (attack.eulerAngles.y == 0 && attack.localPosition.x < deAttack.localPosition.x)
            {
                if (deAttack.localPosition.x <= (attack.localPosition.x + attack.GetComponent<ActionMediator>().attackFW))
                {
                    return true;
                }
            }
            else if (attack.eulerAngles.y == 180 && attack.localPosition.x > deAttack.localPosition.x)
            {
                if (deAttack.localPosition.x >= attack.localPosition.x - attack.GetComponent<ActionMediator>().attackFW)
                {
                    return true;
                }
            }
            return false;
        }
        private void attackHandler(GEvent str)
        {//英雄开始攻击
            // CTR_ATTACK starts an attack for the named character only.
            if (isDead || (object)this.transform != str.data)
                return;

            if (isMy)
            {
                // The hero cannot attack while hurt, but an enemy can, so a struck enemy may swing
                // back at once.
                if (isAttack || isHurt || isDead)
                    return;
            }
            else
            {
                if (isAttack || isDead)
                    return;
            }

            isAttack = true;
            // attackType picks the clip. A value outside 1 to 4 leaves the current clip but still
            // runs the attack timing below.
            switch (attackType)
            {
                case 1://戳刺
                    animator.SetInteger("type", 3);
                    break;
                case 2://挥砍
                    animator.SetInteger("type", 9);
                    break;
                case 3://大招1
                    animator.SetInteger("type", 10);
                    break;
                case 4://大招2
                    animator.SetInteger("type", 11);
                    break;
            }

            // The hero's strike is handed to invoke at 0.2 through attackEffHandler, and the
            // attack is freed at 0.5.
            if (isMy)
            {
                invoke(attackEffHandler, 0.2f);
                invoke(attackOverHandler, 0.5f);
                CreatUI.getInstance().creatObj("sounds/attackSound", transform);
            }
            else
            {
                if (isBoss)
                {//如果是boss
                    // Bosses with these ids, and every ordinary enemy, use the slower 0.6/1.2
                    // timing; other bosses use the hero's 0.2/0.5.
                    if (id == 1 || id == 5 || id == 11 || id == 12 || id == 15 || id == 17)
                    {
                        invoke(bossAttackHandler, 0.6f);
                        invoke(attackOverHandler, 1.2f);
                    }
                    else
                    {
                        invoke(bossAttackHandler, 0.2f);
                        invoke(attackOverHandler, 0.5f);
                    }
                }
                else
                {
                    invoke(bossAttackHandler, 0.6f);
                    invoke(attackOverHandler, 1.2f);
                }
            }

        }
        /// <summary>
        /// Enemy strike: it broadcasts ACTION_ATTACK with this transform so the hero can test
        /// reach. Boss id 4 also spawns skill_9 renamed with the mSkill prefix, which the hero's
        /// OnCollisionEnter2D treats as an enemy skill.
        /// </summary>
        private void bossAttackHandler(GameObject obj = null) {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK, this.transform);
            if (id == 4)
            {
                GameObject skill_9 = CreatUI.getInstance().creatObj("skill/skill_9", transform.parent);
                skill_9.name = "mSkill_9";
                skill_9.transform.eulerAngles = new Vector3(-90, 0, 0);
                // Subtracting (-2, 0.5, 0) places the skill 2 units ahead and 0.5 lower when
                // facing right; the else branch mirrors it to the left.
                if (this.transform.eulerAngles.y == 0)
                {
                    skill_9.transform.position = this.transform.position - new Vector3(-2f, 0.5f, 0f);
                }
                else
                {
                    skill_9.transform.position = this.transform.position - new Vector3(2f, 0.5f, 0f); ;
                }
            }
        }
        private void attackEffHandler(GameObject obj = null)
        {
            // Hero strike: it spawns the slash effect 1.5 units in front, then broadcasts
            // ACTION_ATTACK so each enemy tests reach.
            GameObject effObj = CreatUI.getInstance().creatObj("eff/dg", transform.parent);
            // Named "hit" so that enemies' OnCollisionEnter2D ignores contact with it.
            effObj.name = "hit";
            effObj.transform.eulerAngles = this.transform.eulerAngles;
            effObj.transform.localScale = new Vector3(2f, 2f, 2f);
            if (this.transform.eulerAngles.y == 0)
            {
                effObj.transform.position = this.transform.position + new Vector3(1.5f, 0f, 0f);
            }
            else
            {
                effObj.transform.position = this.transform.position + new Vector3(-1.5f, 0f, 0f); ;
            }
            
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK,this.transform);
        }
        private void attackOverHandler(GameObject obj)
        {
            // End of an attack: it frees isAttack, then restores run or idle from the held
            // direction.
            isAttack = false;
            heroRunBack();
        }
        private void creatXLEff()
        {
            // Charging a dash replaces any earlier charge effect so that only one exists, plays
            // the charge sound and sets clip 5.
            if (xlEff)
                Destroy(xlEff);

            CreatUI.getInstance().creatObj("sounds/xlSound", transform);

            xlEff = CreatUI.getInstance().creatObj("eff/xl2", transform);
            // The local offsets are mirrored by facing: a rightward dash uses -1.5 when facing
            // right and +1.5 when facing left, and a leftward dash uses the opposite signs.
            if (isMayXLRight)
            {
                if (transform.eulerAngles.y == 0)
                {
                    xlEff.transform.localPosition = new Vector3(-1.5f, 0.5f, 0f);
                }
                else
                {
                    xlEff.transform.localPosition = new Vector3(1.5f, 0.5f, 0f);
                }
            }
            else
            {
                if (transform.eulerAngles.y == 0)
                {
                    xlEff.transform.localPosition = new Vector3(1.5f, 0.5f, 0f);
                }
                else
                {
                    xlEff.transform.localPosition = new Vector3(-1.5f, 0.5f, 0f);
                }
            }

            xlEff.transform.localScale = new Vector3(1f, 1f, 1f);
            animator.SetInteger("type", 5);
        }
        private void creatXLFire()
        {
            // Dash release: it plays a sound and spawns a flame effect 0.3 above the character
            // under the character's parent.
            CreatUI.getInstance().creatObj("sounds/cjSound", transform);
            GameObject xlFire = CreatUI.getInstance().creatObj("eff/xlFire", transform.parent);
            xlFire.transform.position = transform.position + new Vector3(0f, 0.3f, 0f);
            xlFire.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        private void moveLeftHandler(GEvent note)
        {
            if (isDead || (object)this.transform != note.data)
                return;
            // The flag is set before the busy check, so holding left through an attack, hurt state
            // or fall still moves the character once that ends; only the run clip has to wait.
            isLeft = true;
            if (isFly || isAttack || isHurt || isDead || isXiazhui)
                return;
            //如果不是跑动状态
            if (animator.GetInteger("type") != 1)
            {
                animator.SetInteger("type", 1);
            }
        }
        private void moveLeftXLHandler(GEvent note)
        {
            if (isDead || (object)this.transform != note.data)
                return;
            // The left-dash control works only while airborne, and it charges a rightward dash. It
            // is refused during an active rightward dash or when chaos is 0. Each charge spends
            // one chaos, which is refilled by floor or wall contact.
            if (isFly)
            {
                if (isXLRight || chaos <= 0)
                    return;

                isMayXLRight = true;
                xlRightWidth = 300f;
                chaos--;
                creatXLEff();
            }
        }
        private void moveLeftOverHandler(GEvent str)
        {
            if (isDead || (object)this.transform != str.data)
                return;
            isLeft = false;
            if (isFly || isAttack || isHurt || isDead || isXiazhui)
                return;
            // The character stops only when neither direction is held: speed returns to minSpeed
            // and the idle clip plays. Releasing left while right is held keeps the character
            // running right.
            if (!isRight && !isLeft)
            {//如果没有向左向右并且不是飞行状态
                nowSpeed = minSpeed;
                // Same Sleep then WakeUp pair used at the end of dashes and knockbacks.
                GetComponent<Rigidbody2D>().Sleep();
                GetComponent<Rigidbody2D>().WakeUp();
                animator.SetInteger("type", 0);
            }
        }
        private void moveLeftXLOverHandler(GEvent str)
        {//结束蓄力，向右面打
            if (isDead || (object)this.transform != str.data)
                return;
            isLeft = false;
            // Release turns a pending rightward charge into the active dash. xlRightWidth is fixed
            // from here on, because xlLong grows it only while charging, and heroXLRun carries out
            // the dash.
            if (isFly)
            {
                if (isMayXLRight)
                {
                    isXLRight = true;
                    isMayXLRight = false;
                    isXLLeft = false;
                    GetComponent<Rigidbody2D>().Sleep();
                    //播放混沌冲刺的动画
                    animator.SetInteger("type", 3);
                    Destroy(xlEff);
                    creatXLFire();
                }
            }
        }

        private void moveRightHandler(GEvent str)
        {
            if (isDead || (object)this.transform != str.data)
                return;
            // Mirror of moveLeftHandler for the right direction.
            isRight = true;
            if (isFly || isAttack || isHurt || isDead || isXiazhui)
                return;
            //如果不是跑动状态
            if (animator.GetInteger("type") != 1)
            {
                animator.SetInteger("type", 1);
            }
        }
        private void moveRightXLHandler(GEvent str)
        {
            if (isDead || (object)this.transform != str.data)
                return;
            // Mirror of moveLeftXLHandler: the right-dash control charges a leftward dash.
            if (isFly)
            {
                if (isXLLeft || chaos <= 0)
                    return;

                isMayXLLeft = true;
                xlLeftWidth = 300f;
                chaos--;
                creatXLEff();
            }
        }

        private void moveRightOverHandler(GEvent str)
        {
            if (isDead || (object)this.transform != str.data)
                return;
            isRight = false;
            if (isFly || isAttack || isHurt || isDead || isXiazhui)
                return;
            // Mirror of moveLeftOverHandler.
            if (!isRight && !isLeft)
            {//如果没有向左向右并且不是飞行状态
                nowSpeed = minSpeed;
                GetComponent<Rigidbody2D>().Sleep();
                GetComponent<Rigidbody2D>().WakeUp();
                animator.SetInteger("type", 0);
            }
        }
        private void moveRightXLOverHandler(GEvent str)
        {
            if (isDead || (object)this.transform != str.data)
                return;
            isRight = false;
            // Mirror of moveLeftXLOverHandler; it starts the leftward dash.
            if (isFly)
            {
                if (isMayXLLeft)
                {
                    isXLLeft = true;
                    isMayXLLeft = false;
                    isXLRight = false;
                    GetComponent<Rigidbody2D>().Sleep();
                    //播放混沌冲刺的动画
                    animator.SetInteger("type", 3);
                    Destroy(xlEff);
                    creatXLFire();
                }
            }
        }
        private void moveJumpHandler(GEvent str)
        {
            if (isDead || (object)this.transform != str.data)
                return;

            // Every jump needs isMayJump. The hero is also blocked while hurt; an enemy is not.
            if (isMy)
            {
                if (!isMayJump || isAttack || isHurt || isDead)
                    return;
            }
            else
            {
                if (!isMayJump || isAttack || isDead)
                    return;
            }
            
            // The effect and sound are created before the branches, so every accepted jump shows
            // them; the branches only place and rotate the effect.
            GameObject effObj = CreatUI.getInstance().creatObj("eff/jump",transform.parent);
            effObj.transform.localScale = new Vector3(1f, 1f, 1f);
            CreatUI.getInstance().creatObj("sounds/jumpSound", transform);

            // Any jump cancels a pending dash charge without destroying its effect object;
            // heroRunBack or the next charge removes it.
            isMayJump = false;
            isMayXLLeft = false;
            isMayXLRight = false;
            // Airborne jump. isMayJump can be true here after wall contact, from the allowance a
            // ground jump grants when mayJumpNum is positive, or after walking off a ledge
            // following a landing.
            if (isFly)
            {
                GetComponent<Rigidbody2D>().Sleep();
                GetComponent<Rigidbody2D>().WakeUp();
                // Wall jump: a character whose jump was leftward and which touches a wall is
                // turned right and pushed right by 300. The next branch mirrors this.
                if (isLeftJump && isZQ)
                {//如果是左跳并且在墙上
                    isLeftJump = false;
                    isRightJump = true;
                    isJump = true;
                    transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z);
                    GetComponent<Rigidbody2D>().AddForce(Vector3.right * 300f);

                    effObj.transform.position = transform.position + new Vector3(0.5f, 0f, 0f);
                    effObj.transform.eulerAngles = new Vector3(-60f, 90f, 0f);
                }
                else if (isRightJump && isZQ)
                {
                    isRightJump = false;
                    isLeftJump = true;
                    isJump = true;
                    transform.eulerAngles = new Vector3(0f, 180f, transform.eulerAngles.z);
                    GetComponent<Rigidbody2D>().AddForce(Vector3.left * 300f);

                    effObj.transform.position = transform.position - new Vector3(0.5f, 0f, 0f);
                    effObj.transform.eulerAngles = new Vector3(-60f, -90f, 0f);

                }
                else if(!isZQ)
                {
                    // Free air jump away from any wall. It spends one mayJumpNum and leaves
                    // isMayJump false until the next landing or wall contact.
                    isJump = true;
                    isFly = true;
                    if (isLeft)
                    {
                        isLeftJump = true;
                    }
                    else if (isRight)
                    {
                        isRightJump = true;
                    }
                    effObj.transform.position = transform.position - new Vector3(0f, 0.5f, 0f);
                    effObj.transform.eulerAngles = new Vector3(-60f, 0f, 0f);
                    mayJumpNum--;
                }
            }
            else
            {
                // Ground jump: its side comes from the held direction, or none if neither is held.
                // With mayJumpNum at 1, isMayJump is turned back on at once, which allows one air
                // jump.
                isJump = true;
                isFly = true;
                if (isLeft)
                {
                    isLeftJump = true;
                }
                else if (isRight)
                {
                    isRightJump = true;
                }
                if (mayJumpNum > 0)
                    isMayJump = true;
                effObj.transform.position = transform.position - new Vector3(0f, 0.5f, 0f);
                effObj.transform.eulerAngles = new Vector3(-60f, 0f, 0f);
            }
            // Restarts the rising-phase counter used by heroRun.
            jumpNum = 0;
            // The shadow is hidden while airborne; heroRunBack restores alpha 1 after landing.
            if (shadow)
            {
                shadow.GetComponent<SpriteRenderer>().color = new Color(shadow.GetComponent<SpriteRenderer>().color.r, shadow.GetComponent<SpriteRenderer>().color.g, shadow.GetComponent<SpriteRenderer>().color.b, 0f);
            }
            animator.SetInteger("type", 8);
        }
        private void moveJumpOverHandler(GEvent str)
        {
            if (isDead || (object)this.transform != str.data)
                return;
            // Releasing jump early ends the rising phase, so a short tap gets fewer than seven
            // upward pushes.
            if (!isJump)
                return;
            isJump = false;
        }
        protected override void gameUpdate()
        {
            // Per-update driver. xlAttack runs before heroXLRun, so a dash hit, which sets xlNum
            // to xlNumConst, ends the dash within the same update.
            heroRun();
            xlAttack();
            heroXLRun();
            xiazhui();
            xlLong();
            deAttackJTHandler();
            debufMediator.gameUpdate();
            bossDeath();
            foodSound();
        }
        //走路脚步声
        private void foodSound()
        {
            // Hero only: a footstep sound while the run clip plays.
            if (animator.GetInteger("type") == 1 && isMy)
            {
                foodIndex++;
                if (foodIndex >= 30)
                {
                    CreatUI.getInstance().creatObj("sounds/footSound", transform);
                    foodIndex = 0;
                }
            }
        }
        //混沌冲刺
        private void xlAttack()
        {
            // During an active dash, scans GamePorxy.enemyDic by index for the first enemy within
            // attackFW of the hero, not above it and ahead in the dash direction, and turns the
            // dash into an attack on it.
            if (GamePorxy.getInstance().myHero == null && isMy)
                return;
            if (isXLLeft || isXLRight)
            {
                int max = GamePorxy.getInstance().enemyDic.Count;
                for (int i = 0; i < max; i++)
                {
                    // Null entries are skipped, not removed.
                    if (GamePorxy.getInstance().enemyDic[i] == null)
                    {
                        continue;
                    }
                    // Distance is the full 2D magnitude from the hero, so a target 3 to the right
                    // and 4 below is exactly 5 away and still counts with attackFW 5.
                    if ((GamePorxy.getInstance().enemyDic[i].transform.localPosition - GamePorxy.getInstance().myHero.transform.localPosition).magnitude <= attackFW)
                    {
                        if (GamePorxy.getInstance().myHero.transform.localPosition.y >= GamePorxy.getInstance().enemyDic[i].transform.localPosition.y)
                        {
                            // isXLLeft needs the enemy left of the hero; isXLRight needs it to the
                            // right.
                            if ((isXLLeft && GamePorxy.getInstance().myHero.transform.localPosition.x > GamePorxy.getInstance().enemyDic[i].transform.localPosition.x) ||
                            (isXLRight && GamePorxy.getInstance().myHero.transform.localPosition.x < GamePorxy.getInstance().enemyDic[i].transform.localPosition.x))
                            {
                                // Setting xlNum to its limit ends the dash in heroXLRun,
                                // isXLAttack marks the next hit as a dash hit, and CTR_ATTACK
                                // aimed at this transform starts a normal attack through
                                // attackHandler. Only the first match is used.
                                xlNum = xlNumConst;
                                isXLAttack = true;
                                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, this.transform);
                                break;
                            }
                        }
                    }
                }
            }
        }
        //改变重力比
        private void actionGravityScale()
        {
            // Heavier gravity (5) while falling, 3 otherwise.
            if (isXiazhui)
            {
                GetComponent<Rigidbody2D>().gravityScale = 5f;
            }
            else
            {
                GetComponent<Rigidbody2D>().gravityScale = 3f;
            }
        }
        //受到攻击击退显示
        private void deAttackJTHandler()
        {
            // Applies one knockback push per update in the direction fantan chose. On the last
            // count, it stops the body with Sleep/WakeUp and clears deAttackJT.
            if (deAttackJT == 1)
            {
                jtNum--;
                GetComponent<Rigidbody2D>().AddForce(Vector3.left * jtPow);
                if (jtNum <= 0)
                {
                    deAttackJT = 0;
                    GetComponent<Rigidbody2D>().Sleep();
                    GetComponent<Rigidbody2D>().WakeUp();
                    return;
                }
            }
            else if (deAttackJT == 2)
            {
                jtNum--;
                GetComponent<Rigidbody2D>().AddForce(Vector3.right * jtPow);
                if (jtNum <= 0)
                {
                    deAttackJT = 0;
                    GetComponent<Rigidbody2D>().Sleep();
                    GetComponent<Rigidbody2D>().WakeUp();
                }
            }
        }
        //减血
        public void subHp(int hp, bool isBT = false, bool isBJ = false,bool isDeBuf = false,bool isCJ = false)
        {
            // All damage paths end here. The hp parameter is the damage amount and hides the
            // field, so this.hp is the health. The call is ignored when dead, during isWD, once
            // the hero is missing or dead, or for a boss whose BossAIBase is not running. isBT and
            // isDeBuf trim the hurt reaction; isBJ and isCJ only choose the damage-number prefab.
            if (isDead)
                return;
            if (isWD)
                return;
            if (GamePorxy.getInstance().myHero == null || GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().isDead)
                return;
            if (isBoss && !GetComponent<BossAIBase>().isRun)
                return;
            this.hp -= hp;
            //如果小于0
            if (this.hp < 0)
            {
                // Clamping at 0 keeps heroVO.hp and bossHP from holding negative values.
                this.hp = 0;
            }
            
            if (isMy)
            {
                GamePorxy.getInstance().heroVO.hp = this.hp;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_HP);
            }
            else
            {
                if (!isBoss)
                {
                    // Enemy id 8 calls LeiYi.fire on every hit it takes, including the fatal one.
                    if (id == 8)
                    {//雷邪的刺客
                        GetComponent<LeiYi>().fire(transform, "mSkill_9");
                    }
                }
            }
            
            if (isBoss)
            {
                GamePorxy.getInstance().bossHP = this.hp;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_BOSS_HP);
            }

            //死亡判断
            if (this.hp <= 0)
            {
                // On death, the hero also continues to the hit sound and damage number below,
                // while a boss returns early.
                isDead = true;
                if (isMy)
                {
                    // The hero plays clip 7 and dispatches ZHENGPING3 with 10 and
                    // SCENE_REMOVE_LOSE with 0.01.
                    animator.SetInteger("type", 7);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING3, 10);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_REMOVE_LOSE, 0.01f);
                }
                else
                {
                    if (isBoss)
                    {
                        // A boss is recorded as killed and announces REMOVE_BOSS_HP, which starts
                        // the hero's slowed time in bossDeathHandler.
                        GamePorxy.getInstance().setKillBoss(this.id);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.REMOVE_BOSS_HP, id);

                        animator.SetInteger("type", 7);
                        // The body becomes a trigger with no gravity, so the corpse stays in
                        // place; its removal is left to isRemoveBoss and bossDeath.
                        GetComponent<BoxCollider2D>().isTrigger = true;
                        GetComponent<Rigidbody2D>().gravityScale = 0f;
                        isDead = true;
                        // Each drop flies up with a random force from 700 to 899 and sideways from
                        // 100 to 499, left or right with even odds, since Random.Range(0, 2)
                        // returns 0 or 1.
                        for (int i = 0; i < dropChaosNum; i++)
                        {
                            GameObject d_chaosItem = CreatUI.getInstance().creatObj("item/chaosItem", transform.parent);
                            d_chaosItem.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                            d_chaosItem.transform.position = transform.position;
                            int up = Random.Range(700, 900);
                            d_chaosItem.GetComponent<Rigidbody2D>().AddForce(Vector3.up * up);
                            int pageIndex = Random.Range(0, 2);
                            if (pageIndex >= 1)
                            {
                                int left = Random.Range(100, 500);
                                d_chaosItem.GetComponent<Rigidbody2D>().AddForce(Vector3.left * left);
                            }
                            else
                            {
                                int right = Random.Range(100, 500);
                                d_chaosItem.GetComponent<Rigidbody2D>().AddForce(Vector3.right * right);
                            }
                        }
                        // A dropItemId of 0 or less means no wzItem; otherwise the item receives
                        // the id through ChaosItemMediator.
                        if (dropItemId > 0)
                        {
                            GameObject d_wzItem = CreatUI.getInstance().creatObj("item/wzItem", transform.parent);
                            d_wzItem.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                            d_wzItem.transform.position = transform.position;
                            d_wzItem.GetComponent<ChaosItemMediator>().dropItemId = dropItemId;
                            int up = Random.Range(700, 900);
                            d_wzItem.GetComponent<Rigidbody2D>().AddForce(Vector3.up * up);
                            int pageIndex = Random.Range(0, 2);
                            if (pageIndex >= 1)
                            {
                                int left = Random.Range(100, 500);
                                d_wzItem.GetComponent<Rigidbody2D>().AddForce(Vector3.left * left);
                            }
                            else
                            {
                                int right = Random.Range(100, 500);
                                d_wzItem.GetComponent<Rigidbody2D>().AddForce(Vector3.right * right);
                            }
                        }
                        // A boss skips the debuff cleanup and the damage number for the killing
                        // blow.
                        return;
                    }
                    else
                    {
                        GameObject Obj = null;
                        // Enemy id 5 leaves skill_10, renamed with the mSkill prefix so it harms
                        // the hero on contact; other enemies leave the mDead effect.
                        if (id == 5)
                        {
                            Obj = CreatUI.getInstance().creatObj("skill/skill_10", transform.parent);
                            Obj.transform.localScale = new Vector3(3f, 3f, 3f);
                            Obj.name = "mSkill_10";
                        }
                        else
                        {
                            Obj = CreatUI.getInstance().creatObj("eff/mDead", transform.parent);
                            Obj.transform.localScale = new Vector3(3f, 3f, 3f);
                        }

                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING3, 10);

                        for (int i = 0; i < dropChaosNum; i++)
                        {
                            GameObject d_chaosItem = CreatUI.getInstance().creatObj("item/chaosItem", transform.parent);
                            d_chaosItem.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                            d_chaosItem.transform.position = transform.position;
                            int up = Random.Range(700, 900);
                            d_chaosItem.GetComponent<Rigidbody2D>().AddForce(Vector3.up * up);
                            int pageIndex = Random.Range(0, 2);
                            if (pageIndex >= 1)
                            {
                                int left = Random.Range(100, 500);
                                d_chaosItem.GetComponent<Rigidbody2D>().AddForce(Vector3.left * left);
                            }
                            else
                            {
                                int right = Random.Range(100, 500);
                                d_chaosItem.GetComponent<Rigidbody2D>().AddForce(Vector3.right * right);
                            }
                        }
                        Obj.transform.eulerAngles = this.transform.eulerAngles;
                        Obj.transform.position = this.transform.position + new Vector3(0f,0f,-1f);

                        // Unity defers Destroy to the end of the frame, so the code below still
                        // runs on this object.
                        Destroy(this.gameObject);
                    }
                    debufMediator.destoryAllBuf();
                }
            }
            else
            {
                if (isMy)
                {
                    // Hero hit reaction: unless the damage is a debuff tick, the hero moves to
                    // layer 2 and w_animation dims to alpha 0.7 until wudi runs. isBT skips the
                    // hurt clip, the lockout and ZHENGPING3.
                    if (!isDeBuf)
                    {
                        this.gameObject.layer = 2;
                        invoke(wudi, 2.0f);
                        w_animation.GetComponent<SpriteRenderer>().color = new Color(w_animation.GetComponent<SpriteRenderer>().color.r, w_animation.GetComponent<SpriteRenderer>().color.g, w_animation.GetComponent<SpriteRenderer>().color.b, 0.7f);
                        if (!isBT)
                        {
                            isHurt = true;
                            animator.SetInteger("type", 6);
                            invoke(hurtHandler, 0.25f);
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING3, 10);
                        }
                    }
                }
                else
                {
                    if (!isDeBuf)
                    {
                        // Enemy reaction: an idle enemy plays the hurt clip and is locked for 0.5.
                        // With isBT, or while attacking, it is only marked hurt for 0.2 with no
                        // clip, so its attack is not interrupted.
                        if (!isAttack)
                        {
                            if (!isBT)
                            {
                                //怪物受伤播放动画
                                isHurt = true;
                                animator.SetInteger("type", 6);
                                invoke(hurtHandler, 0.5f);
                            }
                            else
                            {
                                isHurt = true;
                                invoke(hurtBTHandler, 0.2f);
                            }
                        }
                        else
                        {
                            isHurt = true;
                            invoke(hurtBTHandler, 0.2f);
                        }
                    }
                }
            }
            // The hit sound plays for every call that passes the guards, debuff ticks included.
            CreatUI.getInstance().creatObj("sounds/hitSound", transform);
            GameObject subHurtObj = null;
            // Four number prefabs: dash crit, dash, crit and plain.
            if (isCJ)
            {
                if (isBJ)
                {
                    subHurtObj = CreatUI.getInstance().creatObj("text/cjBjSubHp", GameObject.Find("UI Root/Camera").transform);
                }
                else
                {
                    subHurtObj = CreatUI.getInstance().creatObj("text/cjSubHp", GameObject.Find("UI Root/Camera").transform);
                }
            }
            else
            {
                if (isBJ)
                {
                    subHurtObj = CreatUI.getInstance().creatObj("text/bjSubHp", GameObject.Find("UI Root/Camera").transform);
                }
                else
                {
                    subHurtObj = CreatUI.getInstance().creatObj("text/subHp", GameObject.Find("UI Root/Camera").transform);
                }
            }
            // Maps the world position through the main camera's viewport into the UI camera so the
            // number appears over the character, with z flattened to 0.
            Vector3 pos = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToViewportPoint(this.transform.position);
            subHurtObj.transform.position = GameObject.Find("UI Root/Camera").GetComponent<Camera>().ViewportToWorldPoint(pos);
            subHurtObj.transform.position = new Vector3(subHurtObj.transform.position.x, subHurtObj.transform.position.y, 0f);
            // The label shows the damage requested, not the health actually lost: 30 damage on an
            // enemy with 10 hp still shows -30.
            subHurtObj.GetComponent<SubHp>().text.GetComponent<UILabel>().text = "-" + hp;
        }
        //红闪
        private void shanHong()
        {
            // Alternates the red tint and the normal colour every 0.2 over 2 seconds, five tints
            // in all, ending on the normal colour.
            invoke(changeHong, 0.2f);
            invoke(backColor, 0.4f);
            invoke(changeHong, 0.6f);
            invoke(backColor, 0.8f);
            invoke(changeHong, 1f);
            invoke(backColor, 1.2f);
            invoke(changeHong, 1.4f);
            invoke(backColor, 1.6f);
            invoke(changeHong, 1.8f);
            invoke(backColor, 2f);
        }
        private void changeHong(GameObject obj)
        {
            changeColor(transform, new Color(1, 0.5f, 0.5f, 1));
        }
        private void backColor(GameObject obj)
        {
            changeColor(transform, new Color(1, 190 / 255f, 120 / 255f, 1f));
        }
        //改变颜色
        private void changeColor(Transform t, Color color)
        {
            // Walks the whole hierarchy but recolours only renderers on objects named "Head";
            // other parts keep their colour.
            if (t.GetComponent<SpriteRenderer>())
            {
                if (t.GetComponent<SpriteRenderer>().name == "Head")
                {
                    Color c = t.GetComponent<SpriteRenderer>().color;
                    t.GetComponent<SpriteRenderer>().color = color;
                }
            }
            int num = t.childCount;
            for (int i = 0; i < num; i++)
            {
                Transform ct = t.GetChild(i);
                changeColor(ct, color);
            }
        }
        private void setHurtAlpha(GameObject obj = null)
        {
            // setHurtAlpha and setBackAlpha wrap setAlpha in the GameObject-parameter form that
            // invoke callbacks use here.
            setAlpha(transform, 0.7f);
        }
        private void setBackAlpha(GameObject obj)
        {
            setAlpha(transform, 1f);
        }
        private void bossDeath()
        {
            // Fade-out after isRemoveBoss is set: alpha steps down 0.02 per update, taking about
            // 50 updates to go from 1 to 0, and then the object is destroyed.
            if (isRemoveBoss)
            {
                alpha -= 0.02f;
                setAlpha(transform, alpha);
                if (alpha <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        private void xlLong()
        {
            // Grows the pending dash force on each update while charging, capped at chaosLang.
            // With chaosLang at 600, it adds 6 per update and reaches 600 after 50 updates. With
            // chaosLang below 300, the cap pulls the force down to chaosLang on the first update.
            if (isMayXLRight)
            {
                xlRightWidth += chaosLang / 100;
                if (xlRightWidth > chaosLang)
                {
                    xlRightWidth = chaosLang;
                }
            }
            if (isMayXLLeft)
            {
                xlLeftWidth += chaosLang / 100;
                if (xlLeftWidth > chaosLang)
                {
                    xlLeftWidth = chaosLang;
                }
            }
        }
        private void xiazhui()
        {
            // Detects leaving a ledge or being pushed off: any drop in local y since the previous
            // update, while not already falling, marks the character as falling and airborne.
            if (transform.localPosition.y < downY && !isXiazhui)
            {//如果下坠
                // Returning here skips the downY update, so the reference height stays behind
                // while the character is busy, and the fall is picked up once the attack, hurt
                // state or dash ends.
                if (isAttack || isHurt || isDead || isXLRight || isXLLeft)
                    return;
                // Clip 5 (dash charge) is kept; otherwise the idle clip is used for the fall.
                if (animator.GetInteger("type") != 5)
                {
                    animator.SetInteger("type", 0);
                }
                isXiazhui = true;
                isFly = true;
            }
            // Updated on every other path, so only a drop relative to the previous update counts,
            // and rising never triggers a fall.
            downY = transform.localPosition.y;
        }
        private void heroXLRun()
        {
            //开始混沌冲刺
            if (isXLRight)
            {
                // Runs the active dash: the character faces the dash direction and is pushed with
                // the charged force each update until xlNum reaches xlNumConst, then returns to an
                // airborne state with the idle clip.
                xlNum++;
                if (xlNum >= xlNumConst)
                {
                    xlNum = 0;
                    isXLRight = false;
                    isXLLeft = false;
                    isLeftJump = false;
                    isJump = false;
                    // isFly stays true after the dash, so heroRun gives air control until landing.
                    isFly = true;
                    animator.SetInteger("type", 0);

                    GetComponent<Rigidbody2D>().Sleep();
                    GetComponent<Rigidbody2D>().WakeUp();
                }
                else
                {
                    isRightJump = true;
                    transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z);
                    GetComponent<Rigidbody2D>().AddForce(Vector3.right * xlRightWidth);
                }
            }
            if (isXLLeft)
            {
                xlNum++;
                if (xlNum >= xlNumConst)
                {
                    xlNum = 0;
                    isXLLeft = false;
                    isXLRight = false;
                    isRightJump = false;
                    isJump = false;
                    isFly = true;
                    animator.SetInteger("type", 0);

                    GetComponent<Rigidbody2D>().Sleep();
                    GetComponent<Rigidbody2D>().WakeUp();
                }
                else
                {
                    isLeftJump = true;
                    transform.eulerAngles = new Vector3(0f, 180f, transform.eulerAngles.z);
                    GetComponent<Rigidbody2D>().AddForce(Vector3.left * xlLeftWidth);
                }
            }
        }

        //英雄跑
        private void heroRun()
        {
            // Horizontal movement and jump lift in three modes: rising jump, airborne and
            // grounded. The transform moves by nowSpeed * 20 * deltaTime, which at 0.1 is 2 units
            // per second.
            if (isJump)
            {//如果是跳的时候
                // Counts rising updates. After jumpNumConst updates the rising phase ends, but the
                // push on that last update still happens below.
                jumpNum++;
                if (jumpNum >= jumpNumConst)
                {
                    jumpNum = 0;
                    isJump = false;
                }
                // On a wall no sideways drift is added, so the wall jump's push of 300 alone sets
                // the direction.
                if (!isZQ)
                {
                    if (isLeftJump)
                    {
                        transform.eulerAngles = new Vector3(0f, 180f, transform.eulerAngles.z);
                        nowSpeed += 0.002f;
                        if (nowSpeed > maxSpeed)
                        {
                            nowSpeed = maxSpeed;
                        }
                        transform.position -= new Vector3((nowSpeed * 20f) * Time.deltaTime, 0f, 0f);

                    }
                    else if (isRightJump)
                    {
                        transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z);

                        nowSpeed += 0.002f;
                        if (nowSpeed > maxSpeed)
                        {
                            nowSpeed = maxSpeed;
                        }
                        transform.position += new Vector3((nowSpeed * 20f) * Time.deltaTime, 0f, 0f);

                    }
                }
                GetComponent<Rigidbody2D>().AddForce(Vector3.up * jumpHight);
            }
            else if (isFly)
            {
                // Airborne against a wall, held directions are ignored.
                if (isZQ)
                    return;
                if (isLeft)
                {
                    transform.eulerAngles = new Vector3(0f, 180f, transform.eulerAngles.z);

                    nowSpeed += 0.002f;
                    if (nowSpeed > maxSpeed)
                    {
                        nowSpeed = maxSpeed;
                    }
                    transform.position -= new Vector3((nowSpeed * 20f) * Time.deltaTime, 0f, 0f);
                }
                else if (isRight)
                {
                    transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z);

                    nowSpeed += 0.002f;
                    if (nowSpeed > maxSpeed)
                    {
                        nowSpeed = maxSpeed;
                    }
                    transform.position += new Vector3((nowSpeed * 20f) * Time.deltaTime, 0f, 0f);

                }
            }
            else
            {
                // On the ground, attacking, being hurt or being dead freezes movement.
                if (isAttack || isHurt || isDead)
                    return;
                if (isLeft)
                {
                    nowSpeed += 0.002f;
                    if (nowSpeed > maxSpeed)
                    {
                        nowSpeed = maxSpeed;
                    }
                    // On the ground against a wall, the body's x velocity is set instead of moving
                    // the transform. For a deltaTime of 0.0167, 0.1 * 500 * 0.0167 gives about
                    // 0.83.
                    if (isZQ)
                    {
                        GetComponent<Rigidbody2D>().AddForce(Vector3.left * 3);
                        Vector2 vel = GetComponent<Rigidbody2D>().velocity;
                        vel.x = (-nowSpeed * 500f) * Time.deltaTime;
                        GetComponent<Rigidbody2D>().velocity = vel;
                    }
                    else
                    {
                        transform.position -= new Vector3((nowSpeed * 20f) * Time.deltaTime, 0f, 0f);
                    }
                    transform.eulerAngles = new Vector3(0f, 180f, transform.eulerAngles.z);

                }
                else if (isRight)
                {
                    nowSpeed += 0.002f;
                    if (nowSpeed > maxSpeed)
                    {
                        nowSpeed = maxSpeed;
                    }
                    if (isZQ)
                    {
                        GetComponent<Rigidbody2D>().AddForce(Vector3.right * 3);
                        Vector2 vel = GetComponent<Rigidbody2D>().velocity;
                        vel.x = (nowSpeed * 500f) * Time.deltaTime;
                        GetComponent<Rigidbody2D>().velocity = vel;
                    }
                    else
                    {
                        transform.position += new Vector3((nowSpeed * 20f) * Time.deltaTime, 0f, 0f);
                    }
                    transform.eulerAngles = new Vector3(0f, 0, transform.eulerAngles.z);

                }
            }
        }

        //英雄跑回来
        private void heroRunBack()
        {
            // Restores the normal state after an attack, a hurt state or a landing. It does
            // nothing while the character is still busy. It removes the dash charge effect, and in
            // the air it stops there. On the ground it sets facing and run or idle from the held
            // direction and shows the shadow again.
            if (isAttack || isHurt || isDead)
                return;
            if (xlEff)
                Destroy(xlEff);
            if (isFly)
            {
                return;
            }

            if (isLeft)
            {
                transform.eulerAngles = new Vector3(0, 180f, transform.eulerAngles.z);
                if (animator.GetInteger("type") != 1)
                {
                    animator.SetInteger("type", 1);
                }
            }
            else if (isRight)
            {
                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
                if (animator.GetInteger("type") != 1)
                {
                    animator.SetInteger("type", 1);
                }
            }
            else
            {
                if (animator.GetInteger("type") != 0)
                {
                    animator.SetInteger("type", 0);
                }
            }

            if (shadow)
            {
                shadow.GetComponent<SpriteRenderer>().color = new Color(shadow.GetComponent<SpriteRenderer>().color.r, shadow.GetComponent<SpriteRenderer>().color.g, shadow.GetComponent<SpriteRenderer>().color.b, 1f);
            }
        }
        private void collFloor(Collision2D coll)
        {
            // Classifies a floor contact by the first contact normal. y of at least 0.1 is a
            // landing, y of -0.1 or less is a ceiling bump and changes nothing, and otherwise an x
            // of at least 0.1 either way is a wall.
            if (coll.contacts[0].normal.y <= -0.1f)
            {
            }
            else if (coll.contacts[0].normal.y >= 0.1f)
            {
                // Landing resets jumping, falling, wall state and chaos, restores the isFK air
                // jump, and returns to run or idle through heroRunBack.
                isMayJump = true;
                isFly = false;
                isLeftJump = false;
                isRightJump = false;
                isXiazhui = false;
                downY = transform.localPosition.y;
                chaos = maxChaos;
                if(isMy && GamePorxy.getInstance().heroVO.isFK)
                {
                    mayJumpNum = 1;
                }
                isZQ = false;
                heroRunBack();
            }
            else if (coll.contacts[0].normal.x <= -0.1f)
            {
                // Wall contact allows another jump and refills chaos. It leaves isFly unchanged,
                // so an airborne character's next jump takes the wall-jump path; the two wall
                // branches are identical.
                isMayJump = true;
                isZQ = true;
                chaos = maxChaos;
            }
            else if (coll.contacts[0].normal.x >= 0.1f)
            {
                isMayJump = true;
                isZQ = true;
                chaos = maxChaos;
            }
        }
        protected void OnCollisionEnter2D(Collision2D coll)
        {
            // Collisions are routed by the other object's name split on '_'. The first part
            // selects floor, an m body, an enemy skill (mSkill) or a hero skill (skill).
            string[] nameArray = coll.gameObject.name.Split('_');
            if (nameArray[0] == "floor")
            {
                collFloor(coll);
            }
            if (nameArray[0] == "m")
            {
                // Touching an m object hurts any character not already hurt, by that object's at,
                // and knocks it back. When the second name part is "5", it also sets is_debuf_du
                // and restarts its timer.
                if (isHurt)
                    return;
                //怪物死亡效果
                GameObject effObj = CreatUI.getInstance().creatObj("eff/mDead",transform.parent);
                effObj.transform.eulerAngles = this.transform.eulerAngles;
                effObj.transform.position = this.transform.position;
                effObj.transform.localScale = new Vector3(3f, 3f, 3f);

                //如果碰到怪物
                subHp(coll.gameObject.GetComponent<ActionMediator>().at);
                if (nameArray[1] == "5")
                {
                    debufMediator.is_debuf_du = true;
                    debufMediator.debuf_du_Time = 0;
                }

                fantan(coll.transform);
            }

            if (isMy)
            {
                if (nameArray[0] == "mSkill")
                {
                    // Enemy skill hit on the hero: the hero moves to the invulnerable layer until
                    // wudi runs, and the damage is cut by the matching heroVO percentage for the
                    // skill id. Skill 1 with at 80 and dfHuo 25 gives 80 * 75 / 100 = 60. Ids not
                    // listed take full damage.
                    this.gameObject.layer = 2;
                    invoke(wudi, 2.0f);
                    float f_at = coll.gameObject.GetComponent<SkillMediator>().at;
                    switch (coll.gameObject.GetComponent<SkillMediator>().skillId)
                    {
                        case 1:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfHuo) / 100f;
                            break;
                        case 2:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfBing) / 100f;
                            break;
                        case 5:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfHuo) / 100f;
                            break;
                        case 9:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfLei) / 100f;
                            break;
                        case 10:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfDu) / 100f;
                            break;
                        case 12:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfBing) / 100f;
                            break;
                        case 14:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfHuo) / 100f;
                            break;
                        case 16:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfBing) / 100f;
                            break;
                        case 17:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfLei) / 100f;
                            break;
                        case 19:
                            f_at *= (100f - GamePorxy.getInstance().heroVO.dfDu) / 100f;
                            break;
                        default:
                            break;
                    }
                    // The cast truncates, so 59.9 becomes 59.
                    int hurt = (int)f_at;
                    subHp(hurt);
                    debufMediator.skillDeBuf(coll.gameObject.GetComponent<SkillMediator>().skillId);
                    fantan(coll.transform);
                }
            }
            else {
                // Enemies ignore the hero's own slash effect, which attackEffHandler names "hit";
                // its damage arrives through ACTION_ATTACK instead.
                if (coll.gameObject.name == "hit")
                    return;
                // A hero skill object applies its debuff and the damage GamePorxy.getSkillHurt
                // gives for its id.
                if (nameArray[0] == "skill")
                {//接触到技能
                    int skillId = coll.gameObject.GetComponent<SkillMediator>().skillId;
                    debufMediator.skillDeBuf(skillId);
                    subHp(GamePorxy.getInstance().getSkillHurt(skillId));
                }
            }
        }
        private void wudi(GameObject obj)
        {
            // Ends the hero's invulnerable window: back to layer 1 and full alpha on w_animation.
            this.gameObject.layer = 1;
            w_animation.GetComponent<SpriteRenderer>().color = new Color(w_animation.GetComponent<SpriteRenderer>().color.r, w_animation.GetComponent<SpriteRenderer>().color.g, w_animation.GetComponent<SpriteRenderer>().color.b, 1f);
        }
        private void hurtHandler(GameObject obj)
        {
            // Ends the hurt lockout that played clip 6; heroRunBack picks run or idle again.
            isHurt = false;
            heroRunBack();
        }
        private void hurtBTHandler(GameObject obj)
        {
            // Ends the short hurt lockout that changed no clip, so nothing else needs restoring.
            isHurt = false;
        }

        protected void OnCollisionStay2D(Collision2D coll)
        {
            string[] nameArray = coll.gameObject.name.Split('_');
            if (nameArray[0] == "floor")
            {

                // While the character still rests on a floor outside the rising phase, isFly and
                // isXiazhui are cleared again, which undoes a fall that xiazhui reported while
                // contact remained.
                if (coll.contacts[0].normal.y >= 0.1f && !isJump)
                {
                    isFly = false;
                    isXiazhui = false;
                }
            }
        }
        /// <summary>
        /// No exit handling: leaving a floor is picked up only by xiazhui, and isZQ stays set until
        /// the next landing.
        /// </summary>
        protected void OnCollisionExit2D(Collision2D coll)
        {

        }

    }
}
