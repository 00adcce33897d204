/*
 * Makes a monster repeat a timed skill cast, sending skill start and end events through the
 * dispatcher on fixed-step counts.
 */
using Assets.scripts.@global;
using UnityEngine;
using Assets.scripts.ievent;
using Assets.scripts.mediators;
using Assets.scripts.model;

namespace Assets.scripts.control
{
    /// <summary>
    /// 只适用技能为远程弹道类
    /// </summary>
    public class SkillMonsterAIControl : MonoBehaviour
    {
        public bool isFire = true;
        /// <summary>
        /// Measured in FixedUpdate steps. With 200, the start comes at step 200 and the end at step
        /// 235, then the count restarts, so the next start is at step 435.
        /// </summary>
        public int skillTime = 200;
        private int indexTime = 0;
        private int type = 0;
        private int childType = 0;
        public bool isLeft;
        public float moveStart = 0;
        public float moveEnd = 0;
        public void Start()
        {
            // isLeft is read only once, at Start, where it turns the monster 180 degrees about y.
            if (isLeft)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
        }
        public void OnDestroy()
        {

        }
        void FixedUpdate()
        {
            skill();
        }

        private void skill()
        {
            // Nothing in this class changes type from 0, so the cycle advances on every fixed
            // step.
            if (type == 0)
            {
                indexTime++;
                if (indexTime == skillTime)
                {
                    GetComponent<ActionMediator>().animator.SetInteger("type", 5);
                    Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_START, this.transform);
                }
                else if (indexTime == skillTime + 35)
                {
                    indexTime = 0;
                    // With isFire false, the animator type stays at 5 and SKILL_OVER is sent
                    // instead of the release event.
                    if (isFire)
                    {
                        GetComponent<ActionMediator>().animator.SetInteger("type", 0);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CTR_SKILL_RELEASE, this.transform);
                    }
                    else
                    {
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.SKILL_OVER, this.transform);
                    }
                }
            }
        }
    }
}
