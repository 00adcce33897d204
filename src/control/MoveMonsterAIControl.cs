/*
 * Drives a patrolling monster using timers and position checks, sending the same dispatcher
 * control events the player's keys produce. An integer state moves it through waiting, walking
 * toward the bound between moveStart and moveEnd, and, for some ActionMediator ids, stopping near
 * the hero to attack after a delay. Each Update runs the four state steps in a fixed order, so one
 * frame can pass through more than one state.
 */
using Assets.scripts.@global;
using UnityEngine;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;

namespace Assets.scripts.control
{
    public class MoveMonsterAIControl : MonoBehaviour
    {
        private int indexTime = 0;
        /// <summary>
        /// State 0 waits, state 1 walks and state 2 winds up an attack. indexTime counts Update
        /// calls within states 0 and 2.
        /// </summary>
        private int type = 0;
        private int childType = 0;
        private bool isLeft = false;

        /// <summary>
        /// Patrol bounds on local x. While both are 0, Update does nothing, so they must be set for
        /// the monster to act.
        /// </summary>
        public float moveStart = 0;
        public float moveEnd = 0;
        public void Start()
        {

        }
        public void OnDestroy()
        {

        }
        void Update()
        {
            if (moveStart==0 && moveEnd ==0)
            {
                return;
            }
            idle();
            move();
            fineMove();
            attackHandler();
        }

        private void idle()
        {
            if (type == 0)
            {
                indexTime++;
                // This counts Update calls, not seconds, so the 120-call wait takes longer at
                // lower frame rates.
                if (indexTime > 120)
                {
                    indexTime = 0;
                    type = 1;
                    // A y rotation of 0 sends CTR_RIGHT and any other rotation sends CTR_LEFT,
                    // matching the rotations set when a bound is reached.
                    if (transform.eulerAngles.y == 0)
                    {
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT, this.transform);
                    }
                    else
                    {
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT, this.transform);
                    }
                }
            }
        }

        private void move()
        {
            if (type == 1)
            {
                
                // Reaching either bound returns the monster to waiting, turns it toward the other
                // bound and sends the end event, so its next walk heads for the far end.
                if (transform.localPosition.x <= moveStart)
                {
                    type = 0;
                    indexTime = 0;
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, this.transform);
                }
                if (transform.localPosition.x >= moveEnd)
                {
                    type = 0;
                    indexTime = 0;
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, this.transform);
                }
            }
        }

        private void fineMove()
        {
            if (type != 2)
            {
                // Only ids 4, 5, 7 and 8 stop to attack, and this check runs while waiting as well
                // as while walking.
                if (GetComponent<ActionMediator>().id == 4 || GetComponent<ActionMediator>().id == 5 ||
                    GetComponent<ActionMediator>().id == 7 || GetComponent<ActionMediator>().id == 8)
                {
                    if (transform.localPosition.x < GamePorxy.getInstance().myHero.transform.localPosition.x && transform.eulerAngles.y == 0)
                    {
                        // Example: with the hero at x 10 and attackFW 2, a monster with y rotation
                        // 0 standing left of the hero stops once its x reaches 8.
                        if (transform.localPosition.x >= GamePorxy.getInstance().myHero.transform.localPosition.x - GetComponent<ActionMediator>().attackFW)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_RIGHT_OVER, this.transform);
                            type = 2;
                            indexTime = 0;
                        }
                    }
                    else if (transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x && transform.eulerAngles.y == 180)
                    {
                        if (transform.localPosition.x <= GamePorxy.getInstance().myHero.transform.localPosition.x + GetComponent<ActionMediator>().attackFW)
                        {
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_LEFT_OVER, this.transform);
                            type = 2;
                            indexTime = 0;
                        }
                    }
                }
            }
        }

        private void attackHandler()
        {
            if (type == 2)
            {
                indexTime++;
                // After 50 more Update calls the attack is sent and the state returns to waiting,
                // which counts 120 calls before the next walk.
                if (indexTime >= 50)
                {
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_ATTACK, this.transform);
                    type = 0;
                    indexTime = 0;
                }
            }
        }
    }
}
