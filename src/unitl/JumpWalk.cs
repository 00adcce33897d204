/*
 * While the hero's animator has type 1, index climbs by one per frame to 10, then falls back to 0,
 * and repeats. In any other state it resets the counter, zeroes the local position and clears x
 * and z rotation, keeping only the y heading.
 */
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.unitl
{
    class JumpWalk:MonoBehaviour
    {
       
        int index=0;


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

            // Reads GamePorxy.myHero every frame, so the hero and its ActionMediator must exist
            // whenever this object is active.
            if(GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().animator.GetInteger("type") == 1)
            {

                if (isUp)
                {
                    index++;
                    if (index >= 10)
                    {
                        isUp = false;
                    }

                }
                else
                {
                    index--;
                    if (index <= 0)
                    {
                        isUp = true;
                    }

                }


            }
            else
            {
                index = 0;
                isUp = true;
                transform.localPosition = new Vector3(0, 0, 0);
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            }

        }


        bool isUp = true;

       
    }
}
