/*
 * Runs three timed effects, fire, bing and du, on one character transform. skillDeBuf starts or
 * restarts an effect by zeroing its counter. Each gameUpdate call then advances every active
 * counter by one tick, keeps an effect object two units above the character, deals periodic damage
 * or lowers ActionMediator.maxSpeed, and ends the effect when the duration from GamePorxy is
 * reached. Damage, slow and duration depend on whether the target is the local hero.
 */
using UnityEngine;
using Assets.scripts.model;
namespace Assets.scripts.mediators
{
    public class DebufMediator
    {
        private Transform transform;

        private bool is_debuf_fire=false;
        private int debuf_fire_Time = 0;
        private bool is_debuf_bing = false;
        private int debuf_bing_Time = 0;
        public bool is_debuf_du = false;
        public int debuf_du_Time = 0;

        /// <summary>
        /// Base speed read once at construction. Every slow is computed from this value, and every
        /// slow restores it when it ends.
        /// </summary>
        private float maxSpeed = 0;
        private GameObject fire_obj;
        private GameObject ice_obj;
        private GameObject du_obj;
        /// <summary>
        /// True when the wrapped transform is the local hero's. It is fixed in the constructor and
        /// selects flat values (1 damage, a 0.6 slow) for the hero and heroVO-driven values for
        /// other targets.
        /// </summary>
        private bool isMy = false;
        /// <summary>
        /// The transform must carry an ActionMediator. isMy stays false if myHero is still null at
        /// construction.
        /// </summary>
        public DebufMediator(Transform transform)
        {
            this.transform = transform;
            if (GamePorxy.getInstance().myHero != null && this.transform == GamePorxy.getInstance().myHero.transform)
            {
                isMy = true;
            }
            maxSpeed = transform.GetComponent<ActionMediator>().maxSpeed;
        }
        
        public void gameUpdate()
        {
            debufFire();
            debufBing();
            debufDu();
        }

        /// <summary>
        /// Skill ids map to effects: 1, 5 and 14 start fire; 2, 12 and 16 start bing; 10 and 19
        /// start du; other ids do nothing. Hitting an active effect again zeroes its counter, so
        /// the full duration starts over. Id 1 applies fire only to the local hero or when
        /// heroVO.isFire is set.
        /// </summary>
        public void skillDeBuf(int skillId)
        {
            switch (skillId)
            {
                case 1:
                    if (isMy || GamePorxy.getInstance().heroVO.isFire)
                    {
                        is_debuf_fire = true;
                        debuf_fire_Time = 0;
                    }
                   break;
                case 2:
                    is_debuf_bing = true;
                    debuf_bing_Time = 0;
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    is_debuf_fire = true;
                    debuf_fire_Time = 0;
                    break;
                case 11:
                    break;
                case 10:
                    is_debuf_du = true;
                    debuf_du_Time = 0;
                    break;
                case 12:
                    is_debuf_bing = true;
                    debuf_bing_Time = 0;
                    break;
                case 13:
                    break;
                case 14:
                    is_debuf_fire = true;
                    debuf_fire_Time = 0;
                    break;
                case 15:
                    break;
                case 16:
                    is_debuf_bing = true;
                    debuf_bing_Time = 0;
                    break;
                case 19:
                    is_debuf_du = true;
                    debuf_du_Time = 0;
                    break;
            }
        }

        void debufFire()
        {
            if (is_debuf_fire)
            {
                debuf_fire_Time++;
                // Unity's overloaded bool test treats a destroyed object as missing, so the effect
                // object is created again on the next tick if it was destroyed elsewhere.
                if (!fire_obj)
                {
                    fire_obj = CreatUI.getInstance().creatObj("eff/debuf_fire", transform.parent);
                    fire_obj.transform.eulerAngles = transform.eulerAngles;
                    fire_obj.transform.position = transform.position + new Vector3(0, 2, 0);
                }
                else
                {
                    fire_obj.transform.position = transform.position + new Vector3(0, 2, 0);
                }

                // Damage lands on every 60th tick. Example: if getFireTime returns 180, hits land
                // on ticks 60, 120 and 180, the last one just before the effect ends in the same
                // call.
                if (debuf_fire_Time % 60 == 0)
                {
                    if (isMy)
                    {
                        transform.GetComponent<ActionMediator>().subHp(1, true, false,true);
                    }
                    else
                    {
                        transform.GetComponent<ActionMediator>().subHp(GamePorxy.getInstance().heroVO.fireHurt, true, false, true);
                    }
                } 

                if (debuf_fire_Time >= GamePorxy.getInstance().getFireTime(isMy))
                {
                    debuf_fire_Time = 0;
                    is_debuf_fire = false;
                    CreatUI.getInstance().destory(fire_obj);
                }
            }
        }
        void debufBing()
        {
            if (is_debuf_bing)
            {
                debuf_bing_Time++;
                if (!ice_obj)
                {
                    ice_obj = CreatUI.getInstance().creatObj("eff/debuf_ice", transform.parent);
                    ice_obj.transform.eulerAngles = transform.eulerAngles;
                    ice_obj.transform.position = transform.position + new Vector3(0, 2, 0);
                }
                else
                {
                    ice_obj.transform.position = transform.position + new Vector3(0, 2, 0);
                }
                if (isMy)
                {
                    transform.GetComponent<ActionMediator>().maxSpeed = maxSpeed*0.6f;
                }
                else
                {
                    // Other targets move at subSpeed percent of base; for example, subSpeed 40
                    // turns a base of 10 into 4.
                    transform.GetComponent<ActionMediator>().maxSpeed = maxSpeed*GamePorxy.getInstance().heroVO.subSpeed/100;
                }
                if (debuf_bing_Time >= GamePorxy.getInstance().getBingTime(isMy))
                {
                    is_debuf_bing = false;
                    debuf_bing_Time = 0;
                    // Restores the base captured in the constructor.
                    transform.GetComponent<ActionMediator>().maxSpeed = maxSpeed;
                    CreatUI.getInstance().destory(ice_obj);
                }
            }
        }

        void debufDu()
        {
            if (is_debuf_du)
            {
                debuf_du_Time++;
                if (!du_obj)
                {
                    du_obj = CreatUI.getInstance().creatObj("eff/debuf_du", transform.parent);
                    du_obj.transform.eulerAngles = transform.eulerAngles;
                    du_obj.transform.position = transform.position + new Vector3(0, 2, 0);
                    
                }
                else
                {
                    du_obj.transform.position = transform.position + new Vector3(0, 2, 0);
                }
                // debufDu runs after debufBing in each tick, so when both are active the 0.8
                // factor is the value left in place.
                transform.GetComponent<ActionMediator>().maxSpeed = maxSpeed * 0.8f;
                if (debuf_du_Time % 60 == 0)
                {
                    if (isMy)
                    {
                        transform.GetComponent<ActionMediator>().subHp(1, true, false, true);
                    }
                    else
                    {
                        transform.GetComponent<ActionMediator>().subHp(GamePorxy.getInstance().heroVO.duHurt, true, false, true);
                    }
                }
                if (debuf_du_Time >= GamePorxy.getInstance().getDuTime(isMy))
                {
                    debuf_du_Time = 0;
                    is_debuf_du = false;
                    transform.GetComponent<ActionMediator>().maxSpeed = maxSpeed;
                    CreatUI.getInstance().destory(du_obj);
                }
            }
        }

        /// <summary>
        /// Destroys whichever effect objects exist; flags, counters and maxSpeed are left as they
        /// are.
        /// </summary>
        public void destoryAllBuf()
        {
            if (fire_obj)
            {
                CreatUI.getInstance().destory(fire_obj);
            }
            if (ice_obj)
            {
                CreatUI.getInstance().destory(ice_obj);
            }
            if (du_obj)
            {
                CreatUI.getInstance().destory(du_obj);
            }
        }

       
       
    }
}
