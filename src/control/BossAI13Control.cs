/*
 * Drives a boss that, while not repositioning, counts down a pause and then picks one of five
 * attacks at random. Each attack spawns projectiles or effects and schedules follow-up steps
 * through invoke callbacks. gameUpdate is the hub: attackType selects the active branch and
 * yingzhi holds the countdown. Most branches clear attackType at once and leave the rest of the
 * attack to the delayed callbacks. Two branches hide and move the boss: skillBack restores it
 * directly, while skill2Back and the hurt reaction set changePos so that later updates run
 * change(), which fades the boss out, swaps it between onePos and twoPos, and fades it back in.
 */
using UnityEngine;
using Assets.scripts.control;
using Assets.scripts.mediators;
using Assets.scripts.ievent;
using Assets.scripts.model;
using Assets.scripts.@global;
using Assets.FantasyHeroes.Scripts;

namespace Assets.scripts.control
{
/// <summary>
/// BossAI控制器
/// </summary>
public class BossAI13Control : BossAIBase
{
    /// <summary>
    /// Counts gameUpdate calls during attack 1; skill() fires at 30, 60, 90 and 120 and ends the
    /// attack at 240.
    /// </summary>
    private int indexTime = 0;
    private int type = 0;
    private int childType = 0;
    /// <summary>
    /// Current body transparency used by change(); it moves by 0.05 per call, from 1 down to 0 and
    /// back up to 1.
    /// </summary>
    private float alphaNum = 1.0f;
    /// <summary>
    /// In change(), true means the fade-out half is running and false means the fade-in half.
    /// </summary>
    private bool isXS = true;
    // 位置 1左，2右
    private bool isLeft = true;
    /// <summary>
    /// X positions the boss alternates between; isLeft true pairs with onePos and facing rotation y
    /// = 180, false pairs with twoPos and y = 0.
    /// </summary>
    public float onePos = 0;
    public float twoPos = 0;
    
    /// <summary>
    /// Number of gameUpdate calls to wait before the next random attack; each attack sets its own
    /// pause, e.g. 150 after the jump. The 30000 used by the hiding attacks holds the countdown
    /// until their end callback sets a normal value.
    /// </summary>
    private int yingzhi = 60;

    /// <summary>
    /// Shots fired so far in the current attack 1; each shot is placed 2.5 units further along
    /// local x than the last.
    /// </summary>
    private int skillFoot = 0;
    /// <summary>
    /// While true, gameUpdate only runs change() and skips attack selection and the hurt check.
    /// </summary>
    private bool changePos = false;

    /// <summary>
    /// 0 means waiting on yingzhi; 1 to 5 select an attack branch in gameUpdate.
    /// </summary>
    private int attackType = 0;

    /// <summary>
    /// Shield effect shown during attack 3; it is stored so that skill2Back can destroy it.
    /// </summary>
    private GameObject wdEff;

    public void Start() {
    }

    public void OnDestroy()
    {
    }

	protected override void gameUpdate()
	{
        if (!isRun)
        {
            return;
        }
        if (GetComponent<ActionMediator>().isDead)
        {
            return;
        }
        if (!changePos)
        {
            if (attackType == 0)
            {
                yingzhi--;
                if (yingzhi <= 0)
                {
                    // Range(0, 100) with ints yields 0 to 99, so each 20-wide band has equal odds;
                    // e.g. 47 falls in 40 to 59 and picks attack 3.
                    int value = UnityEngine.Random.Range(0, 100); 
                    if (value >= 0 && value < 20)
                    {
                        attackType = 1;
                    }
                    else if (value >= 20 && value < 40)
                    {
                        attackType = 2;
                    }
                    else if (value >= 40 && value < 60)
                    {
                        attackType = 3;
                    }
                    else if (value >= 60 && value < 80)
                    {
                        attackType = 4;
                    }
                    else if (value >= 80 && value < 100)
                    {
                        attackType = 5;
                    }
                }
            }
            else if (attackType == 1)
            {
                // Attack 1 stays selected across calls until skill() clears it at tick 240 or the
                // hurt check below does. When skill() clears it, yingzhi is still at or below
                // zero, so the next call picks another attack at once.
                indexTime++;
                // Facing follows the side: isLeft uses y = 180, otherwise y = 0. Because
                // playBossSkill spawns its shots as children, this rotation also sets which way
                // they extend.
                if (isLeft)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    skill();
                }else{
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    skill();
                }
            }
            else if (attackType == 2)
            {
                if (isLeft)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                }
                // The jump attack finishes its setup in one call: it notifies listeners with
                // CTR_JUMP, returns to waiting with a 150-call pause, and leaves the rest to
                // jumpOver after 0.08.
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP, transform);
                attackType = 0;
                yingzhi = 150;
                invoke(jumpOver, 0.08f);
            }
            else if (attackType == 3)
            {
                // Hide-and-fire attack: the boss moves to layer 2, loses gravity, becomes a
                // trigger and reappears at (9, -30) under a shield. The 30000 pause keeps
                // gameUpdate from starting a new attack until skill2Back at 3.5 begins the fade
                // back; skillFire volleys run at 0.5, 1.5 and 2.5.
                attackType = 0;
                yingzhi = 30000;
                gameObject.layer = 2;
                GetComponent<Rigidbody2D>().gravityScale = 0;
                GetComponent<BoxCollider2D>().isTrigger = true;
                GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", this.transform.parent);
                eff.transform.eulerAngles = this.transform.eulerAngles;
                eff.transform.localScale = new Vector3(2, 2, 2);
                eff.transform.localPosition = this.transform.localPosition;
                // The removal effect has already copied the old position, so this move must come
                // after it.
                transform.localPosition = new Vector3(9, -30, 0);
                wdEff = CreatUI.getInstance().creatObj("eff/ShieldGreen", this.transform.parent);
                wdEff.transform.localScale = new Vector3(1, 1, 1);
                wdEff.transform.localPosition = this.transform.localPosition;
                invoke(skillFire, 0.5f);
                invoke(skillFire, 1.5f);
                invoke(skillFire, 2.5f);
                invoke(skill2Back, 3.5f);
            }
            else if (attackType == 4)
            {
                // Rain attack: same hiding setup, but the boss is sent to (0, 5000). Eight
                // playBossSkill3 drops follow 0.2 apart from 1 to 2.4, and skillBack at 5 brings
                // the boss back without the fade that change() uses.
                attackType = 0;
                yingzhi = 30000;
                gameObject.layer = 2;
                GetComponent<Rigidbody2D>().gravityScale = 0;
                GetComponent<BoxCollider2D>().isTrigger = true;
                GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", this.transform.parent);
                eff.transform.eulerAngles = this.transform.eulerAngles;
                eff.transform.localScale = new Vector3(2, 2, 2);
                eff.transform.localPosition = this.transform.localPosition;
                transform.localPosition = new Vector3(0, 5000, 0);
                invoke(playBossSkill3, 1);
                invoke(playBossSkill3, 1.2f);
                invoke(playBossSkill3, 1.4f);
                invoke(playBossSkill3, 1.6f);
                invoke(playBossSkill3, 1.8f);
                invoke(playBossSkill3, 2f);
                invoke(playBossSkill3, 2.2f);
                invoke(playBossSkill3, 2.4f);
                invoke(skillBack, 5);
            }
            else if (attackType == 5)
            {
                if (isLeft)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                }
                // Animator type 5 shows the attack pose; each of the five playBossSkill4 calls,
                // 0.2 apart, sends one start and release event pair.
                GetComponent<ActionMediator>().animator.SetInteger("type", 5);
                invoke(playBossSkill4, 0.2f);
                invoke(playBossSkill4, 0.4f);
                invoke(playBossSkill4, 0.6f);
                invoke(playBossSkill4, 0.8f);
                invoke(playBossSkill4, 1.0f);

                attackType = 0;
                yingzhi = 120;
            }
            // Checked after the attack branch in the same call, so a hit clears the countdown and
            // attack state and hands the following calls to change().
            if (GetComponent<ActionMediator>().isHurt)
            {
                changePos = true;
                isXS = true;
                indexTime = 0;
                skillFoot = 0;
                attackType = 0;
                yingzhi = 60;
            }
        }
        else
        {
            change();
        }
	}
    /**
     * 子弹砸
     * */
    private void playBossSkill4(GameObject obj = null)
    {
        // Clears isSkill before announcing CTR_SKILL_START; playBossSkillRelease sends the
        // matching release 0.1 later.
        GetComponent<ActionMediator>().isSkill = false;
        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, transform);
        invoke(playBossSkillRelease, 0.1f);
    }
    /**
    * 子弹远处飞来飞去
    * */
    private void playBossSkill3(GameObject obj)
    {
        // Spawned under the boss and then moved to the boss's parent, so the drop does not follow
        // the boss, which is far away during attack 4. Range(0, 18) on ints gives x from 0 to 17,
        // at height -15.
        GameObject skillObj = CreatUI.getInstance().creatObj("skill/skill_12", this.transform);
        skillObj.transform.parent = this.transform.parent;
        skillObj.name = "mSkill_12";
        int xx = UnityEngine.Random.Range(0, 18);
        skillObj.transform.localPosition = new Vector3(xx, -15, 0);
        skillObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
        // The projectile takes its at value from the boss's ActionMediator.
        skillObj.GetComponent<SkillMediator>().at = this.GetComponent<ActionMediator>().at;
    }
    /**
     * 瞬移回来技能
     * */
    private void skillBack(GameObject obj)
    {
        // Ends attack 4: returns to waiting with a 120-call pause and restores layer 1, gravity 3
        // and a solid collider.
        attackType = 0;
        yingzhi = 120;
        gameObject.layer = 1;
        GetComponent<Rigidbody2D>().gravityScale = 3;
        GetComponent<BoxCollider2D>().isTrigger = false;
        // A coin flip picks the side. 0 gives onePos facing y = 180 with isLeft true; 1 gives
        // twoPos facing y = 0. The height is fixed at -35.5.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
            transform.localPosition = new Vector3(onePos, -35.5f, 0);
            isLeft = true;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            transform.localPosition = new Vector3(twoPos, -35.5f, 0);
            isLeft = false;
        }
        // Created after the move, so this removal effect marks the arrival spot.
        GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", this.transform.parent);
        eff.transform.eulerAngles = this.transform.eulerAngles;
        eff.transform.localScale = new Vector3(2, 2, 2);
        eff.transform.localPosition = this.transform.localPosition;
    }
    /// <summary>
    /// 瞬移发射技能结束
    /// </summary>
    private void skill2Back(GameObject obj)
    {
        // The check skips Destroy when no shield object is held.
        if (wdEff)
        {
            Destroy(wdEff);
        }
        // Setting changePos hands the next gameUpdate calls to change(), which restores layer,
        // gravity and collider once the fade-in completes.
        changePos = true;
        isXS = true;
        indexTime = 0;
        skillFoot = 0;
        attackType = 0;
        yingzhi = 120;
    }

    private void skillFire(GameObject obj)
    {
        // Shows the attack pose; the volley itself spawns 0.2 later.
        GetComponent<ActionMediator>().animator.SetInteger("type", 5);
        invoke(playBossSkill2, 0.2f);
    }
    /// <summary>
    /// 瞬移发射技能
    /// </summary>
    /// <param name="obj"></param>
    private void playBossSkill2(GameObject obj){
        // Six projectiles in a symmetric fan. i 0 to 2 start 1, 1.5 and 2 to the left with side
        // force 200, 400 and 600; i 3 to 5 mirror them to the right. All get the same upward force
        // of 500.
        for (int i = 0; i < 6; i++)
        {
            GameObject skillObj = CreatUI.getInstance().creatObj("skill/skill_12", this.transform);
            // Moved to the boss's parent so the shots do not follow the boss; their local
            // positions are then set in that shared space, beside the boss.
            skillObj.transform.parent = this.transform.parent;
            skillObj.name = "mSkill_12";
            skillObj.transform.eulerAngles = new Vector3(0, 0, 0);
            skillObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            skillObj.GetComponent<SkillMediator>().at = this.GetComponent<ActionMediator>().at;

            skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 500);
            switch (i)
            {
                case 0:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 200);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x - 1, transform.localPosition.y, 0);
                    break;
                case 1:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 400);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x - 1.5f, transform.localPosition.y, 0);
                    break;
                case 2:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 600);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x - 2f, transform.localPosition.y, 0);
                    break;
                case 3:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 200);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x + 1, transform.localPosition.y, 0);
                    break;
                case 4:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 400);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x + 1.5f, transform.localPosition.y, 0);
                    break;
                case 5:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 600);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x + 2f, transform.localPosition.y, 0);
                    break;
            }
        }
        // Animator type returns to 0 once the volley has spawned.
        GetComponent<ActionMediator>().animator.SetInteger("type", 0);
    }

    private void jumpOver(GameObject obj)
    {
        // Announces the end of the jump, shows the attack pose, and spawns the throw 0.2 later.
        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, transform);
        GetComponent<ActionMediator>().animator.SetInteger("type", 5);
        invoke(playBossIdle, 0.2f);
    }
    /// <summary>
    /// 瞬移技能
    /// </summary>
    /// <param name="obj"></param>
    private void playBossIdle(GameObject obj)
    {
        // Three projectiles thrown the way the boss faces. For step i, the upward force is
        // 300*(i+1), the side force is 200*(i+1) and the start offset is 1 + 0.5*(i+1); e.g. i = 2
        // gives 900 up, 600 sideways and a start 2.5 from the boss.
        for (int i = 0; i < 3; i++)
        {
            GameObject skillObj = CreatUI.getInstance().creatObj("skill/skill_12", this.transform);
            skillObj.transform.parent = this.transform.parent;
            skillObj.name = "mSkill_12";
            skillObj.transform.eulerAngles = new Vector3(0, 0, 0);
            skillObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            skillObj.GetComponent<SkillMediator>().at = this.GetComponent<ActionMediator>().at;
            skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.up * (300 * (i + 1)));
            // Rotation y = 0 throws right; any other rotation throws left.
            if (transform.eulerAngles.y == 0)
            {
                skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * (200 * (i + 1)));
                skillObj.transform.localPosition = new Vector3(transform.localPosition.x + 1 + (0.5f * (i + 1)), transform.localPosition.y, 0);
            }
            else
            {
                skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * (200 * (i + 1)));
                skillObj.transform.localPosition = new Vector3(transform.localPosition.x - 1 - (0.5f * (i + 1)), transform.localPosition.y, 0);
            }
        }
        GetComponent<ActionMediator>().animator.SetInteger("type", 0);
    }
    /// <summary>
    /// 瞬移
    /// </summary>
    private void change()
    {
        if (changePos)
        {
            if (isXS)
            {
                // Fade-out: about twenty calls of 0.05 bring alpha to zero, and then the boss
                // swaps to the other side while invisible.
                alphaNum = alphaNum - 0.05f;
                GetComponent<ActionMediator>().setAlpha(GetComponent<Character>().BodyPelvisRenderer.transform, alphaNum);
                if (alphaNum <= 0)
                {
                    if (isLeft)
                    {
                        isLeft = false;
                        transform.localPosition = new Vector3(twoPos, transform.localPosition.y, transform.localPosition.z);
                    }
                    else
                    {
                        isLeft = true;
                        transform.localPosition = new Vector3(onePos, transform.localPosition.y, transform.localPosition.z);
                    }
                    isXS = false;
                }
            }
            else
            {
                // Fade-in; facing is reapplied on each call so the boss appears turned for its new
                // side.
                alphaNum = alphaNum + 0.05f;
                GetComponent<ActionMediator>().setAlpha(GetComponent<Character>().BodyPelvisRenderer.transform, alphaNum);

                if (isLeft)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                }
                // At full opacity the boss becomes solid again on layer 1 with gravity 3, and
                // clearing changePos returns control to attack selection.
                if (alphaNum >= 1)
                {
                    gameObject.layer = 1;
                    GetComponent<Rigidbody2D>().gravityScale = 3;
                    GetComponent<BoxCollider2D>().isTrigger = false;
                    changePos = false;
                }
            }
        }
    }
    /// <summary>
    /// 攻击
    /// </summary>
    private void skill(){
        // Four shots 30 calls apart, then a quiet stretch until 240, when the attack ends;
        // skillFoot is reset so the next burst starts again at 2.5.
        if (indexTime == 30)
        {
            playBossSkill();
        }else if(indexTime == 60){
            playBossSkill();
        }else if(indexTime == 90){
            playBossSkill();
        }else if(indexTime == 120){
            playBossSkill();
        }else if (indexTime == 240)
        {
            indexTime = 0;
            skillFoot = 0;
            attackType = 0;
        }
    }
    //攻击
    private void playBossSkill(GameObject obj = null)
    {
        // skillFoot values 1 to 4 give local x 2.5, 5, 7.5 and 10 at height 8.
        skillFoot++;
        GetComponent<ActionMediator>().animator.SetInteger("type", 5);
        GameObject skillObj = CreatUI.getInstance().creatObj("skill/skill_12", this.transform);
        // Unlike the other spawns, this shot stays a child of the boss, so its local offset
        // follows the boss's rotation and mirrors when y = 180.
        skillObj.transform.parent = this.transform;
        skillObj.name = "mSkill_12";
        if (transform.eulerAngles.y == 0)
        {
            skillObj.transform.localPosition = new Vector3(skillFoot * 2.5f, 8, 0);
        }
        else
        {
            skillObj.transform.localPosition = new Vector3(skillFoot * 2.5f, 8, 0);
        }
        skillObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
        skillObj.GetComponent<SkillMediator>().at = this.GetComponent<ActionMediator>().at;
        invoke(playBossSkillRelease, 0.2f);
    }
    private void playBossSkillRelease(GameObject obj)
    {
        // Sends CTR_SKILL_RELEASE and returns the animator to type 0, closing the start and
        // release pair begun by playBossSkill or playBossSkill4.
        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, transform);
        GetComponent<ActionMediator>().animator.SetInteger("type", 0);
    }
}
}
