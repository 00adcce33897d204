/*
 * Drives a spinning hazard. It waits until the local hero comes within 25 world units, rises at
 * one unit per second until it has risen by hight, then slides sideways at 15 units per second in
 * the isleft direction without stopping. It takes 1000 hp from the hero on every physics step of
 * contact.
 */
using UnityEngine;
using System;


using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
    public class DianjuMediator:GameBaseMediator
    {
        private bool isMove = false;
        public bool isleft = true;
        public float hight = 2.5f;
        private bool isUp = false;
        /// <summary>
        /// Adds the same deltaTime that is added to y, so it equals the distance risen; with hight
        /// 2.5 the rise takes about 2.5 seconds.
        /// </summary>
        private float moveHight = 0;
        protected override void gameUpdate()
        {
            if (!isMove)
            {
                if (isUp)
                {
                    transform.localPosition += new Vector3(0, 1*Time.deltaTime, 0);
                    moveHight += Time.deltaTime;
                    if (moveHight >= hight)
                    {
                        isMove = true;
                    }
                }
                else
                {
                    // Reads myHero every frame, so myHero must exist while this hazard is idle.
                    if ((transform.position - GamePorxy.getInstance().myHero.transform.position).magnitude < 25)
                    {
                        isUp = true;
                    }
                }
            }
            else
            {
                if (isleft)
                {
                    transform.localPosition -= new Vector3(15 * Time.deltaTime, 0, 0);
                }
                else
                {
                    transform.localPosition += new Vector3(15 * Time.deltaTime, 0, 0);
                }
            }
            // The spin of 100 degrees per second about z runs in every state, including while the
            // hazard waits.
            transform.Rotate(new Vector3(0, 0, 100 * Time.deltaTime));
        }
        protected void OnCollisionStay2D(Collision2D coll)
        {
            // Fires on every physics step that contact lasts, so the 1000 damage repeats for as
            // long as the hero touches the hazard.
            if (coll.gameObject == GamePorxy.getInstance().myHero.gameObject)
            {
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().subHp(1000, false, false);
            }
        }

        void remove(GameObject obj)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
