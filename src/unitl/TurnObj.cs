/*
 * While isTurn is set, spins about local z by speed degrees per fixed step and spawns the
 * attackSound prefab under itself every 12 steps, starting on the first; the counter pauses while
 * stopped.
 */
using UnityEngine;

namespace Assets.scripts.unitl
{
    class TurnObj : MonoBehaviour
    {
        
        public float speed = 0.2f;

        public bool isTurn = false;

        void Start()
        {

        }

        int i = 0;
        void FixedUpdate()
        {
            if (!isTurn) return;

            if (i % 12 == 0)
            {
                CreatUI.getInstance().creatObj("sounds/attackSound", transform);
            }
            i++;
            transform.Rotate(new Vector3(0, 0, speed));

        }

    }
}
