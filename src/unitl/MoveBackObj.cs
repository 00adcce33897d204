/*
 * Patrols along local x at 0.1 per fixed step: it starts moving right because isLeft defaults to
 * false, turns at x 75, heads left to x -55 and turns again, so one pass across the 130-unit span
 * takes about 1300 steps.
 */
using UnityEngine;

namespace Assets.scripts.unitl
{
    class MoveBackObj : MonoBehaviour
    {

        bool isLeft;


        // Use this for initialization
        void Start()
        {

        }
        void FixedUpdate()
        {

            if (isLeft)
            {
                transform.localPosition -= new Vector3(0.1f, 0, 0);
                if (transform.localPosition.x <= -55)
                {
                    isLeft = false;
                }
            }
            else
            {
                transform.localPosition += new Vector3(0.1f, 0, 0);
                if (transform.localPosition.x >= 75)
                {
                    isLeft = true;
                }
            }
        }


    }
}
