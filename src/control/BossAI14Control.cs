/*
 * Runs a boss from a chain of invoke callbacks rather than per-frame logic, since gameUpdate is
 * empty. run starts the chain. startHandler parks the boss at a fixed spot as a gravity-free
 * trigger, and skillFrieHandler fires three volleys before changeSkill picks the next projectile
 * type. changeSkill cycles skillURL and skillName through three prefabs. After every third full
 * cycle it moves the boss, shows shield and heal effects, and heals it five times before
 * restarting at startHandler.
 */
using UnityEngine;
using Assets.scripts.control;
using Assets.scripts.mediators;
using Assets.scripts.ievent;
using Assets.scripts.model;
using Assets.scripts.@global;

namespace Assets.scripts.control
{
/// <summary>
/// BossAI控制器
/// </summary>
public class BossAI14Control : BossAIBase
{
    private int indexTime = 0;
    private int type = 0;
    private int childType = 0;
    private float alphaNum = 1.0f;
    private bool isXS = true;
    // 位置 1左，2右
    private bool isLeft = true;
    public float onePos = 0;
    public float twoPos = 0;
    
    private int yingzhi = 60;

    private int skillFoot = 0;
    private bool changePos = false;

    private int attackType = 0;

    private GameObject wdEff;
    /// <summary>
    /// Heal effect shown during the heal phase; startHandler destroys it along with wdEff.
    /// </summary>
    private GameObject hfEff;
	/// <summary>
	/// Prefab path and object name used by playBossSkill; changeSkill rewrites both, so each volley
	/// uses the type chosen last.
	/// </summary>
	private string skillURL = "skill/skill_12";
	private string skillName = "mSkill_12";

	/// <summary>
	/// skillType indexes the three prefabs from 0 to 2; skillTurn counts how many times it has
	/// wrapped from 2 back to 0.
	/// </summary>
	private int skillType = 0;
	private int skillTurn = 0;

    public void Start() {
    }

    public void OnDestroy()
    {
    }

	/// <summary>
	/// Sets isRun and starts the callback chain after a delay of 1; all of this boss's behaviour
	/// comes from that chain.
	/// </summary>
	public override void run()
	{
		isRun = true;
        invoke(startHandler, 1);
	}

	private void startHandler(GameObject obj)
    {
		gameObject.layer = 1;
		GetComponent<Rigidbody2D>().gravityScale = 0;
		GetComponent<BoxCollider2D>().isTrigger = true;
		GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", this.transform.parent);
		eff.transform.eulerAngles = this.transform.eulerAngles;
		eff.transform.localScale = new Vector3(2, 2, 2);
		eff.transform.localPosition = this.transform.localPosition;
		// The removal effect has already copied the old position, so this move must come after it.
		transform.localPosition = new Vector3(9, -28, 0);
		// Clears effects left by a heal phase; on the first run neither is set, so nothing is
		// destroyed.
		if (wdEff)
			Destroy(wdEff);
		if (hfEff)
			Destroy(hfEff);
        invoke(skillFrieHandler, 0.5f);
	}
    private void skillFrieHandler(GameObject obj)
    {
        // Three volleys one unit apart, then changeSkill at 4, after the last volley.
        invoke(skillFire, 0.5f);
        invoke(skillFire, 1.5f);
        invoke(skillFire, 2.5f);
        invoke(changeSkill, 4);
    }
	private void changeSkill(GameObject obj)
	{
        // Returning here schedules nothing further, which ends the loop.
        if (!isRun)
        {
            return;
        }
        if (GetComponent<ActionMediator>().isDead)
        {
            return;
        }
        // From the start, the calls give 1, 2, then wrap to 0 with skillTurn 1. The ninth call
        // wraps skillTurn to 3 and triggers the heal phase. The volleys before the first call use
        // the initial skill_12.
        skillType++;
        if (skillType > 2)
        {
            skillType = 0;
            skillTurn++;
        }
		switch (skillType) {
            case 0: 
			skillURL = "skill/skill_12";
			skillName = "mSkill_12";
			break;
            case 1: 
			skillURL = "skill/skill_14";
			skillName = "mSkill_14";
			break;
            case 2: 
			skillURL = "skill/skill_17";
			skillName = "mSkill_17";
			break;
		}
        // Heal phase: the boss moves to (9, -35.5) on layer 2 with a shield above and a heal
        // effect below, and five skillHF ticks run one unit apart.
        if (skillTurn >= 3)
        {
            skillTurn = 0;
            gameObject.layer = 2;
            GetComponent<BoxCollider2D>().isTrigger = true;
            GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", this.transform.parent);
            eff.transform.eulerAngles = this.transform.eulerAngles;
            eff.transform.localScale = new Vector3(2, 2, 2);
            eff.transform.localPosition = this.transform.localPosition;
            transform.localPosition = new Vector3(9, -35.5f, 0);
            //特效
            wdEff = CreatUI.getInstance().creatObj("eff/ShieldGreen", this.transform.parent);
            wdEff.transform.localScale = new Vector3(1, 1, 1);
            wdEff.transform.localPosition = this.transform.localPosition + new Vector3(0, 1, 0);
            hfEff = CreatUI.getInstance().creatObj("eff/boss_hf", this.transform.parent);
            hfEff.transform.localScale = new Vector3(1, 1, 1);
            hfEff.transform.localPosition = this.transform.localPosition - new Vector3(0, 1, -0.5f);
            invoke(skillHF, 0.5f);
            invoke(skillHF, 1.5f);
            invoke(skillHF, 2.5f);
            invoke(skillHF, 3.5f);
            invoke(skillHF, 4.5f);
            // Restarts after the last tick at 4.5; skillTurn and skillType are already 0, so the
            // next volleys use skill_12.
            invoke(startHandler, 5);
        }
        else
        {
            invoke(skillFrieHandler, 0.5f);
        }
	}

    private void skillHF(GameObject obj)
    {
        //--加血
        GetComponent<ActionMediator>().hp += 10;
        // Each tick adds 10, capped at 600, so one heal phase adds at most 50.
        if (GetComponent<ActionMediator>().hp > 600)
        {
            GetComponent<ActionMediator>().hp = 600;
        }
		// The hp is copied to GamePorxy.bossHP before CHANGE_BOSS_HP is sent, so listeners read
		// the new value.
		GamePorxy.getInstance().bossHP = GetComponent<ActionMediator>().hp;
        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_BOSS_HP);
        CreatUI.getInstance().creatObj("sounds/addHpSound", this.transform);
        GetComponent<ActionMediator>().animator.SetInteger("type", 5);
        invoke(idleHandler, 0.2f);
    }

    private void idleHandler(GameObject obj)
    {
        GetComponent<ActionMediator>().animator.SetInteger("type", 0);
    }

	protected override void gameUpdate()
	{
	}


    /// <summary>
    /// 瞬移发射技能结束
    /// </summary>
    private void skill2Back(GameObject obj)
    {
        // Destroys the shield if one is held and resets the teleport and attack fields to their
        // starting state with a 120 pause.
        if (wdEff)
        {
            Destroy(wdEff);
        }
        changePos = true;
        isXS = true;
        indexTime = 0;
        skillFoot = 0;
        attackType = 0;
        yingzhi = 120;
    }

    private void skillFire(GameObject obj)
    {
        // These guards stop the volley once the boss is no longer running or is dead.
        if (!isRun)
        {
            return;
        }
        if (GetComponent<ActionMediator>().isDead)
        {
            return;
        }
        GetComponent<ActionMediator>().animator.SetInteger("type", 5);
        invoke(playBossSkill, 0.2f);
    }
    /// <summary>
    /// 瞬移发射技能
    /// </summary>
    /// <param name="obj"></param>
    private void playBossSkill(GameObject obj){
		// Nine projectiles. 0 to 5 form the six-way fan, starting 1, 1.5 and 2 out on each side
		// with side force 200, 400 and 600; 6 starts one unit below with only the upward force; 7
		// and 8 are the widest, at 2.5 with 800.
		for (int i = 0; i < 9; i++)
		{
			GameObject skillObj = CreatUI.getInstance().creatObj(skillURL, this.transform);
			skillObj.transform.parent = this.transform.parent;
			skillObj.name = skillName;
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
                case 6:
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 1f, 0);
                    break;
                    
                case 7:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 800);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x - 2.5f, transform.localPosition.y, 0);
                    break;
                case 8:
                    skillObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 800);
                    skillObj.transform.localPosition = new Vector3(transform.localPosition.x + 2.5f, transform.localPosition.y, 0);
                    break;

            }
		}
        // Animator type returns to 0 once all nine projectiles have spawned.
        GetComponent<ActionMediator>().animator.SetInteger("type", 0);
    }
}
}
