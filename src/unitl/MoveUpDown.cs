/*
 * Bobs along local y: 50 fixed steps up by 0.01, then 50 down, for a 0.5 unit swing that returns
 * to the start each cycle.
 */
using UnityEngine;

namespace Assets.scripts.unitl
{
    class MoveUpDown:MonoBehaviour
    {
        int index = 0;
        float speed = 0.01f;
        bool isUp = true;

        void Start()
        {

        }
        void FixedUpdate()
        {

            if (isUp)
            {
                index++;
                transform.localPosition += new Vector3(0, speed, 0);
                // index resets at each turn so both halves last exactly 50 steps and the up and
                // down moves cancel out.
                if (index >= 50)
                {
                    index = 0;
                    isUp = false;
                }
            }
            else
            {
                index++;
                transform.localPosition -= new Vector3(0, speed, 0);
                if (index >= 50)
                {
                    index = 0;
                    isUp = true;
                }
            }


        }
    }
}
