/*
 * Makes this sprite fade away after contact with the hero. A hero contact whose first normal has a
 * negative y sets aq. From then on, each tick lowers alpha by Time.deltaTime until it reaches
 * zero, and the object is destroyed.
 */
using UnityEngine;
using Assets.scripts.model;
namespace Assets.scripts.mediators
{
    class BingcengMediator: GameBaseMediator
    {
        protected override void gameUpdate()
        {
            if (aq)
            {
                this.GetComponent<SpriteRenderer>().color -= new Color(0,0,0, Time.deltaTime);
                if(this.GetComponent<SpriteRenderer>().color.a<=0)
                {
                    Destroy(this.gameObject);
                }
            }
        }

        protected void OnCollisionStay2D(Collision2D coll)
        {
            if (coll.gameObject == GamePorxy.getInstance().myHero.gameObject)
            {
                if (coll.contacts[0].normal.y < 0)
                {
                    aq = true;
                }
            }
        }
    }
}
