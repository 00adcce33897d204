using Assets.scripts.mediators;
using UnityEngine;

namespace Assets.scripts.skill
{
    /// <summary>
    /// Makes a skill object under its caster: "skill_id" for the hero, "mSkill_id" for an enemy, so
    /// the collision code can tell them apart.
    /// </summary>
    class SkillCreat
    {
        static SkillCreat _instance;

        public static SkillCreat getInstance()
        {
            if (_instance == null)
            {
                _instance = new SkillCreat();
            }
            return _instance;
        }

        /// <summary>
        /// The skill charges (isXL) until CTR_SKILL_RELEASE. A prefab without a SkillMediator is no
        /// skill: it is removed again and false is returned.
        /// </summary>
        public bool creat(int skillId, Transform parent, bool isMy, int at)
        {
            GameObject obj = CreatUI.getInstance().creatObj("skill/skill_" + skillId, parent);
            SkillMediator skill = obj.GetComponent<SkillMediator>();
            if (skill == null)
            {
                GameObject.Destroy(obj);
                return false;
            }
            obj.name = (isMy ? "skill_" : "mSkill_") + skillId;
            skill.skillId = skillId;
            skill.parent = parent;
            skill.isMy = isMy;
            skill.at = at;
            skill.isXL = true;
            return true;
        }
    }
}
