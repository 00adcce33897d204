/*
 * Spike hazard: on each physics step that the hero's collider stays in contact with this object,
 * the hero's ActionMediator takes 1000 hp through subHp; init and gameUpdate do nothing.
 */
using UnityEngine;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
    /// <summary>
    /// 地刺
    /// </summary>
    public class DiciMediator : GameBaseMediator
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
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().subHp(1000);
            }
        }
    }
}
