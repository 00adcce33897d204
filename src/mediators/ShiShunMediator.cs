/*
 * A hazard that waits until the hero comes within a random horizontal distance, then drops by
 * turning on gravity and is destroyed after 1 through invoke. Touching the hero before that costs
 * the hero 10 HP and destroys it at once.
 */
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.mediators
{
    public class ShiShunMediator : GameBaseMediator
    {
        private float distanceNum = 6;
        private bool isMove = false;
        private bool isHurt = false;
        protected override void init()
        {
            // Integer Random.Range excludes the top, so the trigger distance is 4, 5, 6 or 7.
            distanceNum = Random.Range(4, 8);
        }
        protected override void gameUpdate()
        {
            if (!isMove)
            {
                float xx = this.transform.position.x - GamePorxy.getInstance().myHero.transform.position.x;
                if (xx<distanceNum && xx>-distanceNum)
                {
                    isMove = true;
                    this.GetComponent<Rigidbody2D>().gravityScale = 2;
                    invoke(remove, 1);
                }
            }
        }
        protected void OnCollisionStay2D(Collision2D coll)
        {
            // isHurt limits the 10 HP hit to a single contact.
            if (isHurt)
            {
                return;
            }
            if (coll.gameObject == GamePorxy.getInstance().myHero.gameObject)
            {
                isHurt = true;
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().subHp(10, false);
                Destroy(this.gameObject);
            }
        }
        private void remove(GameObject obj)
        {
            isHurt = false;
            Destroy(this.gameObject);
        }
    }
}
