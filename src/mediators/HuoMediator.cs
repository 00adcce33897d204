/*
 * Fire hazard: on each physics step that the hero stays in contact, the hero takes 10 hp, gets the
 * HUO_TIME debuff and is pushed sideways away from this object with a force of 500.
 */
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.control;

namespace Assets.scripts.mediators
{
    public class HuoMediator : GameBaseMediator
    {
        protected override void init()
        {
            
        }

        protected override void gameUpdate()
        {
           
        }

        //撞
        protected void OnCollisionStay2D(Collision2D coll)
        {
            if (coll.gameObject == GamePorxy.getInstance().myHero.gameObject)
            {
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().subHp(10);
                 //火燃烧削弱炫技使用
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().debufMediator.skillDeBuf(Assets.scripts.@global.DeBufType.HUO_TIME);

                // A hero at exactly the same x counts as being on the left and is pushed left.
                if (GamePorxy.getInstance().myHero.transform.position.x <= this.transform.position.x)
                {
                    GamePorxy.getInstance().myHero.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 500);
                }
                else
                {
                    GamePorxy.getInstance().myHero.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 500);
                }
            }
        }
    }
}
