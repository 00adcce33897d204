/*
 * Spawns a symmetric burst of skill_9 effects around a target: fire records the target's position
 * and parent, then schedules three waves through the base class invoke. Each wave places two
 * effects on either side of the recorded position, 1.5, 3 and 4.5 units out along world x, so the
 * pattern spreads outward wave by wave.
 */
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.unitl;
using UnityEngine;

namespace Assets.scripts.skill
{
    class LeiYi : GameBaseMediator
    {
        Vector3 tragetPos;
        Transform parent;
        string name;
        /// <summary>
        /// The position is copied now, so the waves stay where the target was at fire time even if
        /// it moves later; traget must not be null.
        /// </summary>
        public void fire(Transform traget,string name)
        {
            this.tragetPos = traget.position;
            this.parent = traget.parent;
            this.name = name;
            invoke(flash1,0.1f);
            invoke(flash2, 0.2f);
            invoke(flash3, 0.3f);

        }

        private void flash1(GameObject obj=null)
        {

            // creatObj parents the clones and zeroes their local position; the world position set
            // below overrides that.
            GameObject eff1 = CreatUI.getInstance().creatObj("skill/skill_9",parent);
            GameObject eff2 = CreatUI.getInstance().creatObj("skill/skill_9",parent);
            // Every clone takes the name passed to fire, so all six effects share one name.
            eff1.name = name;
            eff2.name = name;
            eff1.transform.eulerAngles = new Vector3(-90, 0, 0);
            eff2.transform.eulerAngles = new Vector3(-90, 0, 0);

            // Subtracting a negative offset puts eff2 on the other side: with the target at x 10,
            // eff1 lands at 8.5 and eff2 at 11.5.
            eff1.transform.position = tragetPos - new Vector3(1.5f, 0, 0);
            eff2.transform.position = tragetPos - new Vector3(-1.5f, 0, 0);

            
        }
        private void flash2(GameObject obj = null)
        {

            GameObject eff1 = CreatUI.getInstance().creatObj("skill/skill_9", parent);
            GameObject eff2 = CreatUI.getInstance().creatObj("skill/skill_9", parent);

            eff1.name = name;
            eff2.name = name;

            eff1.transform.eulerAngles = new Vector3(-90, 0, 0);
            eff2.transform.eulerAngles = new Vector3(-90, 0, 0);

            eff1.transform.position = tragetPos - new Vector3(3,0,0);
            eff2.transform.position = tragetPos - new Vector3(-3, 0, 0);
        }
        private void flash3(GameObject obj = null)
        {

            GameObject eff1 = CreatUI.getInstance().creatObj("skill/skill_9", parent);
            GameObject eff2 = CreatUI.getInstance().creatObj("skill/skill_9", parent);
            eff1.name = name;
            eff2.name = name;
            eff1.transform.eulerAngles = new Vector3(-90, 0, 0);
            eff2.transform.eulerAngles = new Vector3(-90, 0, 0);

            eff1.transform.position = tragetPos - new Vector3(4.5f, 0, 0);
            eff2.transform.position = tragetPos - new Vector3(-4.5f, 0, 0);
        }

    }
}
