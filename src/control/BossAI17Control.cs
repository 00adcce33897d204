/*
 * Runs a boss's attack cycle as a small state machine kept in attackType and stepped once per
 * gameUpdate call. While idle, yingzhi counts down; at zero the boss turns toward the hero and a
 * random roll picks a three-pass dash, a skill with the weapon faded out, or a jump with the
 * weapon scaled up. Later steps are chained through invoke and changeScene callbacks that take a
 * GameObject, and each branch ends by returning to state 0 with a fresh yingzhi. Actions reach
 * other systems as Dispatcher events carrying this.transform.
 */
using System;
using Assets.scripts.global;
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.mediators;
using Assets.scripts.ievent;

namespace Assets.scripts.control {
    public class BossAI17Control : BossAIBase {
        int indexTime;
        int type;
        int childType;
        bool isLeft;
        /// <summary>
        /// X position the boss returns to: vigilance compares against it to choose a direction, and
        /// back sends the matching stop event once it is reached or passed.
        /// </summary>
        public float moveStart;
        bool isVigilance;
        /// <summary>
        /// 0 means not returning, 1 means walking right toward moveStart, 2 means walking left
        /// toward it.
        /// </summary>
        int isBack;
        /// <summary>
        /// Countdown in update calls before the next attack is chosen; the value set after each
        /// action sets the pause length.
        /// </summary>
        private int yingzhi;
        private int attackType;//0默认 1冲锋 2蓄力 3大招
        /// <summary>
        /// Update counter for the dash state, reset to 0 whenever a new attack is chosen.
        /// </summary>
        private int chongfengNum;
        public GameObject wuqi;
        private int skillFoot;

        public void Start() {
            yingzhi=120;
            attackType=0;
        }

        public void OnDestroy() {
        }

        protected override void gameUpdate() {
            if (!isRun) {
                return;
            }
            // A dead boss keeps its state but stops acting.
            if (this.GetComponent<ActionMediator>().isDead) {
                return;
            }
            if(attackType==0){
                yingzhi--;
                if(yingzhi<=0){
                    // Range with ints excludes the max, so num is 0..99: 0-32 dash (33%), 33-65
                    // skill (33%), 66-99 jump attack (34%).
                    int num=UnityEngine.Random.Range(0,100);
                    if(this.transform.localPosition.x<GamePorxy.getInstance().myHero.transform.localPosition.x){
                        this.transform.eulerAngles=new Vector3(0,0,0);
                    }else{
                        this.transform.eulerAngles=new Vector3(0,180,0);
                    }
                    if(num>=0 && num<33){
                        // -1 matches no branch below, so the boss does nothing until cfHandler
                        // switches to the dash state after the 0.5 invoke delay.
                        attackType=-1;
                        shanZi();
                        this.invoke(cfHandler,0.5f);
                    }else if(num>=33 && num<66){
                        attackType=2;
                    }else{
                        attackType=3;
                    }
                    chongfengNum=0;
                }
            }else if(attackType==1){
                chongfengNum++;
                // Three dashes start at counts 1, 101 and 201, each setting the move animation.
                if(chongfengNum==1 || chongfengNum==101 || chongfengNum==201){
                    this.GetComponent<ActionMediator>().animator.SetInteger("type",1);
                }
                // Translate uses local space by default, so a y rotation of 180 turns local right
                // into world left and both branches follow the facing. Each dash moves 20 units
                // per second for 59 updates, and the updates in between (60-100, 160-200) are
                // pauses.
                if(chongfengNum<60 || (chongfengNum>100 && chongfengNum<160) || (chongfengNum>200 && chongfengNum<260)){
                    if(this.transform.eulerAngles.y==0){
                        this.transform.Translate(Vector3.right*20*Time.deltaTime);
                    }else{
                        this.transform.Translate(Vector3.right*20*Time.deltaTime);
                    }
                }
                // At the end of each dash the boss turns around, so the three dashes alternate
                // direction.
                if(chongfengNum==60 || chongfengNum==160 || chongfengNum==260){
                    if(this.transform.eulerAngles.y==0){
                        this.transform.eulerAngles=new Vector3(0,180,0);
                    }else{
                        this.transform.eulerAngles=new Vector3(0,0,0);
                    }
                    this.GetComponent<ActionMediator>().animator.SetInteger("type",0);
                }
                // After the third dash the boss jumps and, 0.4 later, slams down in jumpOver; idle
                // then waits 180 updates.
                if(chongfengNum==260){
                    attackType=0;
                    yingzhi=180;
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP,this.transform);
                    invoke(jumpOver,0.4f);
                }
            }else if(attackType==2){
                this.GetComponent<ActionMediator>().isSkill=false;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START,this.transform);
                // Only alpha is set to 0; the weapon's RGB is kept until showWuqi rewrites the
                // color.
                wuqi.GetComponent<SpriteRenderer>().color=new Color(wuqi.GetComponent<SpriteRenderer>().color.r,wuqi.GetComponent<SpriteRenderer>().color.g,wuqi.GetComponent<SpriteRenderer>().color.b,0);
                this.invoke(playBossSkill,0.8f);
                this.invoke(showWuqi,2);
                attackType=0;
                // A very large countdown stops the idle timer from picking a new attack while the
                // skill runs; showWuqi sets it back to 120 when the fade-in ends.
                yingzhi=200000;
            }else if(attackType==3){
                // The state resets at once, so the 120-update countdown already runs while the
                // changeScene callbacks below play out.
                attackType=0;
                yingzhi=120;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP,this.transform);
                changeScene(wuqi,0,0.05f,20,changeBigHandler);
            }
        }

        private void cfHandler(GameObject obj){
            attackType=1;
        }

        /// <summary>
        /// Sends the boss down and forward along its facing with 2000-unit forces, then creates the
        /// landing effect 0.3 later.
        /// </summary>
        private void jumpOver(GameObject obj){
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER,this.transform);
            this.GetComponent<ActionMediator>().animator.SetInteger("type",10);
            this.GetComponent<Rigidbody2D>().AddForce(Vector3.down*2000);
            if(this.transform.eulerAngles.y==0){
                this.GetComponent<Rigidbody2D>().AddForce(Vector3.right*2000);
            }else{
                 this.GetComponent<Rigidbody2D>().AddForce(Vector3.left*2000);
            }
            this.invoke(jidi,0.3f);
        }

        private void jidi(GameObject obj){
            this.GetComponent<Rigidbody2D>().Sleep();
            this.GetComponent<Rigidbody2D>().WakeUp();
            // Ground effect placed 1 unit below the boss; ZHENGPING is sent with 20.
            GameObject eff=CreatUI.getInstance().creatObj("skill/skill_13",this.transform.parent);
            if(this.transform.eulerAngles.y==0){
                eff.transform.position=new Vector3(this.transform.position.x,this.transform.position.y-1,0);
            }else{
                eff.transform.position=new Vector3(this.transform.position.x,this.transform.position.y-1,0);
            }
            eff.transform.localScale=new Vector3(4,2,2);
            eff.transform.eulerAngles=new Vector3(-90,0,0);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING,20);
        }

        private void showWuqi(GameObject obj){
            // Each step adds 0.1 and repeats every 0.05, so the weapon goes from black to full
            // white in about ten steps while staying opaque.
            colorNum+=0.1f;
            wuqi.GetComponent<SpriteRenderer>().color=new Color(colorNum,colorNum,colorNum,1);
            if(colorNum>=1){
                attackType=0;
                yingzhi=120;
                // colorNum is reset so the next skill starts its fade from black again.
                colorNum=0;
            }else{
                invoke(showWuqi,0.05f);
            }
        }
        private float colorNum;

        /// <summary>
        /// Runs as the changeScene callback: the weapon doubles in size and attackFW is raised to
        /// 10 for the attack, then the effect follows after 0.5 and the shrink back after 1.
        /// </summary>
        private void changeBigHandler(GameObject obj){
            wuqi.transform.localScale=new Vector3(2,2,2);
            this.GetComponent<ActionMediator>().attackFW=10;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK,this.transform);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_JUMP_OVER,this.transform);
            invoke(attackEff,0.5f);
            invoke(attackBack2,1);
        }

        private void attackEff(GameObject obj){
             GameObject eff=CreatUI.getInstance().creatObj("skill/skill_13",this.transform.parent);
            if(this.transform.eulerAngles.y==0){
                // Placed 2 units ahead of the facing and 5 below, wider than the landing effect in
                // jidi.
                eff.transform.position=new Vector3(this.transform.position.x+2,this.transform.position.y-5,0);
            }else{
                eff.transform.position=new Vector3(this.transform.position.x-2,this.transform.position.y-5,0);
            }
            eff.transform.localScale=new Vector3(6,2,2);
            eff.transform.eulerAngles=new Vector3(-90,0,0);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ZHENGPING,20);
        }

        private void attackBack2(GameObject obj){
            // attackFW drops to 6.5 before the weapon is shrunk; changeSmallHandler then restores
            // scale 1 once changeScene calls it.
            this.GetComponent<ActionMediator>().attackFW=6.5f;
            changeScene(wuqi,1,0.05f,20,changeSmallHandler);
        }

        private void changeSmallHandler(GameObject obj){
            wuqi.transform.localScale=new Vector3(1,1,1);
        }

        /// <summary>
        /// Puts the boss back into play: physics layer 1, gravity 3 and a solid collider.
        /// </summary>
        private void skillBack(GameObject obj){
            attackType=0;
            yingzhi=120;
            this.gameObject.layer=1;
            this.GetComponent<Rigidbody2D>().gravityScale=3;
            this.GetComponent<BoxCollider2D>().isTrigger=false;
            // Random side: 4 units right of the hero facing left, or 4 units left facing right, so
            // the boss always faces the hero after appearing.
            if(UnityEngine.Random.Range(0,2)==0){
                this.transform.eulerAngles=new Vector3(0,180,0);
                this.transform.localPosition=GamePorxy.getInstance().myHero.transform.localPosition+new Vector3(4,0,0);
            }else{
                this.transform.eulerAngles=new Vector3(0,0,0);
                this.transform.localPosition=GamePorxy.getInstance().myHero.transform.localPosition-new Vector3(4,0,0);
            }
            // The effect copies the boss's new rotation and position, so it must be created after
            // the move above.
            GameObject eff=CreatUI.getInstance().creatObj("eff/boss_remove",this.transform.parent);
            eff.transform.eulerAngles=this.transform.eulerAngles;
            eff.transform.localScale=new Vector3(2,2,2);
            eff.transform.localPosition=this.transform.localPosition;
            // attack1Handler starts animation 9 after 0.5, and attack1EffHandler spawns the slash
            // another 0.5 later.
            invoke(attack1Handler,0.5f);
        }

        private void playBossSkill(GameObject obj){
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE,this.transform);
        }

        private void attack1Handler(GameObject obj){
             this.GetComponent<ActionMediator>().animator.SetInteger("type",9);
            invoke(attack1EffHandler,0.5f);
        }

        private void attack2Handler(GameObject obj){
            this.GetComponent<ActionMediator>().animator.SetInteger("type",10);
            invoke(attack2EffHandler,0.8f);
        }


        /// <summary>
        /// The slash is spawned 2 units in front of the boss along its facing, then ACTION_ATTACK
        /// is sent.
        /// </summary>
        private void attack1EffHandler(GameObject obj){
            GameObject go=CreatUI.getInstance().creatObj("eff/dg",this.transform.parent);
            go.transform.eulerAngles=this.transform.eulerAngles;
            go.transform.localScale=new Vector3(3,3,3);
            if(this.transform.eulerAngles.y==0){
                go.transform.position=this.transform.position+new Vector3(2,0,0);
            }else{
                 go.transform.position=this.transform.position+new Vector3(-2,0,0);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK,this.transform);
        }

        /// <summary>
        /// Spike effect 4 units in front, turned -90 or 90 on y to match the facing.
        /// </summary>
        private void attack2EffHandler(GameObject obj){
            GameObject go=CreatUI.getInstance().creatObj("eff/boss_ci",this.transform.parent);
            go.transform.localScale=new Vector3(6,6,6);
            if(this.transform.eulerAngles.y==0){
                go.transform.position=this.transform.position+new Vector3(4,0,0);
                go.transform.eulerAngles=new Vector3(0,-90,0);
            }else{
                 go.transform.position=this.transform.position+new Vector3(-4,0,0);
                 go.transform.eulerAngles=new Vector3(0,90,0);
            }
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.ACTION_ATTACK,this.transform);
        }

        /// <summary>
        /// Within 25 units of the hero in x, the boss is marked vigilant and any return is
        /// cancelled. On the first call after it leaves that range, it walks toward moveStart and
        /// sets isBack for back to watch; if it stands exactly at moveStart, nothing is sent.
        /// </summary>
        private void vigilance() {

            if (this.transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - 25 &&
                    this.transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + 25) {
                isBack = 0;
                isVigilance = true;
            } else {
                if (isVigilance) {
                    isVigilance = false;
                    if (this.transform.localPosition.x < moveStart) {
                        isBack = 1;
                        this.transform.eulerAngles = new Vector3(0, 0, 0);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, this.transform);
                    } else if (this.transform.localPosition.x > moveStart) {
                        isBack = 2;
                        this.transform.eulerAngles = new Vector3(0, 180, 0);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, this.transform);
                    }
                }
            }
        }

        private void back() {
            // Uses >= and <= so the stop still fires if a frame moves the boss past moveStart.
            if (isBack == 1 && this.transform.localPosition.x >= moveStart) {
                isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, this.transform);
            }
            if (isBack == 2 && this.transform.localPosition.x <= moveStart) {
                isBack = 0;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, this.transform);
            }
        }

       /// <summary>
       /// yingzhi keeps counting down on each call, and movement runs only once it reaches 0 or
       /// below.
       /// </summary>
       private void fineMove() {
            yingzhi--;
            if(yingzhi>0){
                return;
            }
            // Example: boss x 10, hero x 40; 10 < 15, so the boss faces right and walks. At boss x
            // 20 it is within 25, so it stops and plays animation 10.
            if (this.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x) {
                if (this.transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x - 25) {
                    this.transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, this.transform);
                } else {
                    this.transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, this.transform);
                    this.GetComponent<ActionMediator>().animator.SetInteger("type",10);
                }
            } else if (this.transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x + 25) {

                this.transform.eulerAngles = new Vector3(0, 180, 0);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, this.transform);
            } else {
                
                this.transform.eulerAngles = new Vector3(0, 180, 0);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, this.transform);
                this.GetComponent<ActionMediator>().animator.SetInteger("type", 10);
            }
        }
    }
}
