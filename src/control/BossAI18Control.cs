/*
 * Drives one boss enemy through a loop of three randomly chosen attacks, advanced one step per
 * call of the inherited gameUpdate. The countdown yingzhi gates each choice, and each attack is a
 * burst of spawns scheduled through invoke at increasing delays. When the boss is hurt it stops
 * attacking, and change() fades it out, moves it to the other of the two x positions
 * onePos/twoPos, and fades it back in. All of this shares attackType, yingzhi, isLeft, changePos,
 * isXS and alphaNum, so every path that ends a sequence resets these fields.
 */
using UnityEngine;
using Assets.FantasyHeroes;
using Assets.FantasyHeroes.Scripts;
using System;
using Assets.scripts.mediators;
using Assets.scripts.ievent;
using Assets.scripts.@global;

namespace Assets.scripts.control
{
    public class BossAI18Control : BossAIBase
    {
        /// <summary>
        /// Frame counter read by skill() to time its four casts; it is reset here but not advanced
        /// in this class.
        /// </summary>
        private int indexTime;
		private int type;
		private int childType;
        /// <summary>
        /// When true the boss stands at onePos, is turned to yaw 180 and aims its attacks toward
        /// negative x; when false it stands at twoPos with yaw 0.
        /// </summary>
        private bool isLeft;
        /// <summary>
        /// Public, so Unity serializes it and it can be set per instance; onePos and twoPos are the
        /// two x positions the boss jumps between.
        /// </summary>
        public float onePos;
        public float twoPos;
        /// <summary>
        /// Running count of playBossSkill casts, which spaces each new cast 2.5 units further out;
        /// skill() and the hurt reset set it back to 0.
        /// </summary>
        private int skillFoot;
        /// <summary>
        /// While true, gameUpdate skips attack logic entirely and only advances the fade and
        /// teleport in change().
        /// </summary>
        private bool changePos;
        private int attackType;
        /// <summary>
        /// Countdown of gameUpdate calls before the next attack is chosen; each attack reloads it
        /// to set the pause that follows.
        /// </summary>
        private int yingzhi=60;
        /// <summary>
        /// Position captured once when attack 1 starts, so all ten flashes line up from where the
        /// boss stood, even if it moves meanwhile.
        /// </summary>
        private Vector3 thisPos;
        /// <summary>
        /// Current opacity passed to setAlpha, stepped by 0.05 per call in change().
        /// </summary>
        private float alphaNum = 1;
        private GameObject wdEff;
        /// <summary>
        /// Reset to 0 before attack 1 and increased before each flash, giving offsets 2, 4, ... 20.
        /// </summary>
        private int flashIndex;
        /// <summary>
        /// True while change() is in its fade-out half, false during fade-in.
        /// </summary>
        private bool isXS = true;
        // Use this for initialization
        public void Start()
        {
        }
        public void OnDestroy()
        {
           
        }
        /// <summary>
        /// 游戏自身update
        /// </summary>
        protected override void gameUpdate()
        {
            if (!this.isRun)
            {
                return;
            }
            // A dead boss freezes in whatever state it had, including mid-fade.
            if (base.GetComponent<ActionMediator>().isDead)//死亡
            {
                return;
            }
            if (!changePos)
            {
                // Choosing and running an attack take separate calls: this branch only sets
                // attackType, and the else-if chain below runs it on the next call.
                if (attackType == 0)
                {
                    yingzhi--;
                    if (yingzhi <= 0)
                    {
                        // Range with ints excludes 100, so i is 0..99: 33 values give attack 1, 33
                        // give attack 2, and 34 give attack 3.
                        int i = UnityEngine.Random.Range(0, 100);
                        if (i >= 0 && i < 33)
                        {
                            attackType = 1;
                        }
                        else if (i >= 33 && i < 66)
                        {
                            attackType = 2;
                        }
                        else
                        {
                            attackType = 3;
                        }
                    }
                }
                else if (attackType == 1)
                {
                    // The boss faces its current side before attacking so the flashes come out in
                    // front of it.
                    if (isLeft)
                    {

                        base.transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    else
                    {
                        base.transform.eulerAngles = new Vector3(0, 0, 0);
                    }
                    flashIndex = 0;
                    thisPos = base.transform.position;
                    this.invoke(this.playBossSkill5,0.2f);
                    this.invoke(this.playBossSkill5, 0.4f);
                    this.invoke(this.playBossSkill5, 0.6f);
                    this.invoke(this.playBossSkill5, 0.8f);
                    this.invoke(this.playBossSkill5, 1.0f);
                    this.invoke(this.playBossSkill5, 1.2f);
                    this.invoke(this.playBossSkill5, 1.4f);
                    this.invoke(this.playBossSkill5, 1.6f);
                    this.invoke(this.playBossSkill5, 1.8f);
                    this.invoke(this.playBossSkill5, 2.0f);
                    // All ten flashes are already queued, so the boss goes back to waiting at
                    // once, for 240 calls.
                    attackType = 0;
                    yingzhi = 240;
                }
                else if (attackType == 2)
                {
                    attackType = 0;
                    // A count this large keeps the boss from choosing again while hidden;
                    // skillBack later sets it to 120, so that is what actually ends the wait.
                    yingzhi = 30000;
                    // The boss becomes weightless and non-blocking and is parked at y 5000, out of
                    // play, while the spikes fall; skillBack undoes each of these changes.
                    this.gameObject.layer = 2;
                    GetComponent<Rigidbody2D>().gravityScale = 0;
                    GetComponent<BoxCollider2D>().isTrigger = true;
                    // The vanish effect is left at the boss's old spot, copying its facing.
                    GameObject thisPosObj = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
                    thisPosObj.transform.eulerAngles = this.transform.eulerAngles;
                    thisPosObj.transform.localScale = new Vector3(2, 2, 2);
                    thisPosObj.transform.localPosition = this.transform.localPosition;
                    base.transform.localPosition = new Vector3(0, 5000, 0);
                    this.invoke(this.playBossSkill3, 1.0f);
                    this.invoke(this.playBossSkill3, 1.2f);
                    this.invoke(this.playBossSkill3, 1.4f);
                    this.invoke(this.playBossSkill3, 1.6f);
                    this.invoke(this.playBossSkill3, 1.8f);
                    this.invoke(this.playBossSkill3, 2.0f);
                    this.invoke(this.playBossSkill3, 2.2f);
                    this.invoke(this.playBossSkill3, 2.4f);
                    // Runs after the last spike at 2.4 to bring the boss back.
                    this.invoke(this.skillBack, 5.0f);
                }
                else if (attackType == 3)
                {
                    if (isLeft)
                    {
                        base.transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    else
                    {
                        base.transform.eulerAngles = new Vector3(0, 0, 0);
                    }
                    // Animator type 5 is the casting pose here; playBossSkillRelease sets it back
                    // to 0 after each cast.
                    GetComponent<ActionMediator>().animator.SetInteger("type", 5);
                    this.invoke(this.playBossSkill4, 0.2f);
                    this.invoke(this.playBossSkill4, 0.4f);
                    this.invoke(this.playBossSkill4, 0.6f);
                    this.invoke(this.playBossSkill4, 0.8f);
                    this.invoke(this.playBossSkill4, 1.0f);
                    attackType = 0;
                    yingzhi = 120;
                }
                // Checked on every non-fading call, even one that just started an attack, so a hit
                // cancels further choices and hands control to change() from the next call.
                if (base.GetComponent<ActionMediator>().isHurt)
                {
                    changePos = true;
                    isXS = true;
                    indexTime = 0;
                    skillFoot = 0;
                    attackType = 0;
                    yingzhi = 60;
                    return;
                }
            }
            else
            {
                change();
            }
        }

        //近身突进
        private void playBossSkill5(UnityEngine.GameObject obj = null)
        {
            flashIndex++;
            GameObject go = CreatUI.getInstance().creatObj("skill/skill_9", transform.parent);
            go.name = "mSkill_9";
            go.transform.eulerAngles = new Vector3(-90, 0, 0);
            go.transform.localScale = new Vector3(2, 2, 2);
            
            if (isLeft)
            {
                // Example: with isLeft true and flashIndex 3 the flash lands 6 units to negative x
                // and 1 unit below thisPos; the other side mirrors x.
                go.transform.position = thisPos - new Vector3(flashIndex*2,1,0);
            }
            else
            {
                go.transform.position = thisPos + new Vector3(flashIndex * 2, -1, 0);
            }
            go.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
        }
        //落地激光
        private void playBossSkill4(UnityEngine.GameObject obj = null)
        {
            // Clearing isSkill and raising CTR_SKILL_START leave the effect of this cast to
            // whatever listens for that event.
            base.GetComponent<ActionMediator>().isSkill = false;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, this.transform);
            this.invoke(this.playBossSkillRelease,0.1f);
        }
        //地面尖刺
        private void playBossSkill3(UnityEngine.GameObject obj)
        {
            // Spawned under the boss, then reparented; localPosition is set afterwards, so it is
            // measured in the boss's parent space.
            GameObject go = CreatUI.getInstance().creatObj("skill/skill_14",transform);
            go.transform.parent = transform.parent;
            go.name = "mSkill_14";
            // Integer Range excludes 18, so the spike lands at x 0..17 in parent space, at y -10.
            int a = UnityEngine.Random.Range(0,18);
            go.transform.localPosition = new Vector3(a, -10, 0);
            go.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            go.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
        }
        //技能结束
        private void skillBack(UnityEngine.GameObject obj)
        {
            attackType = 0;
            yingzhi = 120;
            this.gameObject.layer = 1;
            GetComponent<Rigidbody2D>().gravityScale = 3;
            GetComponent<BoxCollider2D>().isTrigger = false;
            // Range(0, 2) yields 0 or 1, giving an even chance of reappearing on either side with
            // the matching facing, at y -28.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                isLeft = true;

                base.transform.eulerAngles = new Vector3(0, 180, 0);
                base.transform.localPosition = new Vector3(onePos, -28, 0);
            }
            else
            {
                isLeft = false;
                base.transform.eulerAngles = new Vector3(0, 0, 0);
                base.transform.localPosition = new Vector3(twoPos, -28, 0);
            }
            // The same vanish effect marks the arrival point, placed after the move so it uses the
            // new position and facing.
            GameObject thisPosObj = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
            thisPosObj.transform.eulerAngles = this.transform.eulerAngles;
            thisPosObj.transform.localScale = new Vector3(2, 2, 2);
            thisPosObj.transform.localPosition = this.transform.localPosition;
        }

        /// <summary>
        /// Ends a sequence like the hurt reset in gameUpdate, but with a 120-call wait, and starts
        /// the fade-and-swap in change().
        /// </summary>
        private void skill2Back(UnityEngine.GameObject obj)
        {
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
		//集火
        private void skillFire(UnityEngine.GameObject obj)
        {
            // Puts the boss in the cast pose; the six shots follow 0.2 later.
            GetComponent<ActionMediator>().animator.SetInteger("type", 5);
            this.invoke(this.playBossSkill2, 0.2f);
        }
        //远程炮
		private void playBossSkill2(UnityEngine.GameObject obj)
        {
            // Six shots split three each way: the index selects horizontal force 200, 400 or 600
            // and start offset 1, 1.5 or 2, so stronger pushes start further out.
            for (int i = 0; i < 6;i++ )
            {
                GameObject go = CreatUI.getInstance().creatObj("skill/skill_14", transform);
                go.transform.parent = transform.parent;
                go.name = "mSkill_14";
                go.transform.eulerAngles = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                go.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
                // Every shot gets the same upward 500 before its sideways push, so they fan out in
                // an arc.
                go.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 500);
                switch (i)
                {
                    case 0:
                        go.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 200);
                        go.transform.localPosition = new Vector3(base.transform.localPosition.x-1, base.transform.localPosition.y, 0);
                        break;
                    case 1:
                        go.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 400);
                        go.transform.localPosition = new Vector3(base.transform.localPosition.x - 1.5f, base.transform.localPosition.y, 0);
                        break;
                    case 2:
                        go.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 600);
                        go.transform.localPosition = new Vector3(base.transform.localPosition.x - 2, base.transform.localPosition.y, 0);
                        break;
                    case 3:
                        go.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 200);
                        go.transform.localPosition = new Vector3(base.transform.localPosition.x + 1, base.transform.localPosition.y, 0);
                        break;
                    case 4:
                        go.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 400);
                        go.transform.localPosition = new Vector3(base.transform.localPosition.x + 1.5f, base.transform.localPosition.y, 0);
                        break;
                    case 5:
                        go.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 600);
                        go.transform.localPosition = new Vector3(base.transform.localPosition.x + 2, base.transform.localPosition.y, 0);
                        break;
                }
                
            }
            // The pose goes back to 0 in the same call, after all six shots exist.
            GetComponent<ActionMediator>().animator.SetInteger("type", 0);
        }
        //跳过去
        private void jumpOver(UnityEngine.GameObject obj)
        {
            // CTR_JUMP_OVER is dispatched before the throw, with the boss transform as its data.
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER, this.transform);
            GetComponent<ActionMediator>().animator.SetInteger("type", 5);
            this.invoke(this.playBossIdle, 0.2f);
        }
        //远程diaolou
        private void playBossIdle(UnityEngine.GameObject obj)
        {
            
            for (int i = 0; i < 3; i++)
            {
                GameObject go = CreatUI.getInstance().creatObj("skill/skill_12", transform);
                go.transform.parent = transform.parent;
                go.name = "mSkill_12";
                go.transform.eulerAngles = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                go.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
                // For i = 0, 1, 2 the upward force is 300, 600, 900, the sideways force 200, 400,
                // 600, and the start offset 1.5, 2, 2.5.
                go.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 300*(i+1));
                // A yaw of exactly 0 means facing positive x; any other yaw, such as the 180 set
                // elsewhere, throws toward negative x.
                if (this.transform.eulerAngles.y == 0)
                {
                    go.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 200 * (i+1));
                    go.transform.localPosition = new Vector3(base.transform.localPosition.x + 1 + 0.5f * (i+1), base.transform.localPosition.y, 0);
                }
                else
                {
                    go.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 200 * (i + 1));
                    go.transform.localPosition = new Vector3(base.transform.localPosition.x - 1 - 0.5f * (i + 1), base.transform.localPosition.y, 0);
                }
            }
            GetComponent<ActionMediator>().animator.SetInteger("type", 0);
        }
        private void change()
        {
            if (changePos)
            {
                if (isXS)
                {
                    // Starting from 1, about twenty calls bring alpha to zero; the swap happens
                    // only then, so the move is not seen.
                    alphaNum -= 0.05f;
                    base.GetComponent<ActionMediator>().setAlpha(GetComponent<Character>().BodyPelvisRenderer.transform, alphaNum);
                    if (alphaNum <= 0)
                    {
                        if (isLeft)
                        {
                            isLeft = false;
                            // Only x changes to the other stored position; y and z are kept.
                            base.transform.localPosition = new Vector3(twoPos, base.transform.localPosition.y, base.transform.localPosition.z);
                        }
                        else
                        {
                            isLeft = true;
                            base.transform.localPosition = new Vector3(onePos, base.transform.localPosition.y, base.transform.localPosition.z);
                        }
                        isXS = false;
                    }
                }
                else
                {
                    alphaNum += 0.05f;
                    base.GetComponent<ActionMediator>().setAlpha(GetComponent<Character>().BodyPelvisRenderer.transform, alphaNum);
                    // Facing is set on every fade-in call, so the boss turns to match its new
                    // side.
                    if (isLeft)
                    {
                        base.transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    else
                    {
                        base.transform.eulerAngles = new Vector3(0, 0, 0);
                    }
                    // Full opacity ends the sequence, restoring layer 1, gravity 3 and a solid
                    // collider, the same values skillBack sets, before attacks resume.
                    if (alphaNum >= 1)
                    {
                        this.gameObject.layer = 1;
                        GetComponent<Rigidbody2D>().gravityScale = 3;
                        GetComponent<BoxCollider2D>().isTrigger = false;
                        changePos = false;
                    }
                }
            }
        }
        private void skill()
        {
            // Casts at 30, 60, 90 and 120 give four strikes, each 2.5 units further out than the
            // last.
            if (indexTime == 30)//技能1，近身喷火
            {
                playBossSkill();
            }
            else if (indexTime == 60)//技能1，近身喷火
            {
                playBossSkill();
            }
            else if (indexTime == 90)//技能1，近身喷火
            {
                playBossSkill();
            }
            else if (indexTime == 120)//技能1，近身喷火
            {
                playBossSkill();
            }
            else if (indexTime == 240)
            {
                // At 240 the cycle clears so the next one starts from the first strike.
                indexTime = 0;
                skillFoot = 0;
                attackType = 0;
            }
        }
        private void playBossSkill(UnityEngine.GameObject obj = null)
        {
            this.skillFoot++;
            GetComponent<ActionMediator>().animator.SetInteger("type", 5);
            // The strike stays a child of the boss, so its local x of 2.5 * skillFoot is flipped
            // in world space when the boss is turned 180.
            GameObject go = CreatUI.getInstance().creatObj("skill/skill_12", transform);
            go.transform.parent = transform;
            go.name = "mSkill_12";
            if (base.transform.eulerAngles.y == 0)
            {
               
                go.transform.localPosition = new Vector3(skillFoot * 2.5f, 8, 0);
            }
            else
            {
                
                go.transform.localPosition = new Vector3(skillFoot * 2.5f, 8, 0);
            }
            go.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            go.GetComponent<SkillMediator>().at = base.GetComponent<ActionMediator>().at;
            //休息0.2秒结束
            this.invoke(this.playBossSkillRelease, 0.2f);
        }
        /// <summary>
        /// Ends a cast for playBossSkill and playBossSkill4: it raises CTR_SKILL_RELEASE and
        /// returns the animator to type 0.
        /// </summary>
        private void playBossSkillRelease(UnityEngine.GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, this.transform);
            GetComponent<ActionMediator>().animator.SetInteger("type", 0);
        }
    }
}
