using Assets.FantasyHeroes.Scripts;
using Assets.scripts.control;
using Assets.scripts.mediators;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>Skills, drops, the effects and sounds that clear themselves away, and the monsters the maps hold.</summary>
    static partial class Prefabs
    {
        static readonly string[] sounds = { "addChaosSound", "addHpSound", "attackSound", "cjSound", "csSound", "cszSound", "fengyinSound",
            "footSound", "hitSound", "jcdSound", "jumpSound", "loseSound", "openBoxSound", "openUISound", "winSound", "xlSound" };
        static readonly string[] effects = { "hit", "dg", "jump", "mDead", "boss_ci", "xlFire" };

        static void registerCombat()
        {
            foreach (string s in sounds)
                Engine.RegisterPrefab("sounds/" + s, () => { GameObject g = obj(s); g.add<EffSound>().destoryNum = 60; return g; });
            foreach (string e in effects)
                Engine.RegisterPrefab("eff/" + e, () => { GameObject g = obj(e); g.add<EffRemoveTime>().destoryTime = 0.5f; return g; });
            Engine.RegisterPrefab("eff/duwu", () => { GameObject g = obj("duwu"); g.add<WuMediator>(); return g; });
            Engine.RegisterPrefab("eff/boss_remove", () =>
            {
                GameObject g = obj("boss_remove");
                g.add<SpriteRenderer>();
                g.add<EffAlphaRemoveTime>().destoryTime = 0.5f;
                return g;
            });
            for (int i = 0; i <= 26; i++)
            {
                int id = i;
                Engine.RegisterPrefab("skill/skill_" + id, () => skill(id));
            }
            Engine.RegisterPrefab("item/chaosItem", () => item("chaosItem"));
            Engine.RegisterPrefab("item/wzItem", () => item("wzItem"));
        }

        /// <summary>
        /// A skill on layer 1: its SkillMediator, a small circle body without gravity; the heal and mana (3, 4), which stay
        /// on the hero, and the bosses' slam effect (13) have no circle. The enemies' skills (9 and up) need no charge, fly
        /// longer and clear away; the fire balls (14), the falling ice (12) and icicles (24) keep their gravity, and the
        /// spikes set upside down (21, 26) rise. The lightning (9) and the poison cloud (10), which no caster hands an
        /// attack, carry their own.
        /// </summary>
        static GameObject skill(int id)
        {
            GameObject g = obj("skill_" + id);
            g.layer = 1;
            SkillMediator s = g.add<SkillMediator>();
            s.skillId = id;
            if (id != 3 && id != 4 && id != 13) g.add<CircleCollider2D>().radius = 0.2f;
            if (id == 9 || id == 10) s.at = 5;
            Rigidbody2D body = g.add<Rigidbody2D>();
            body.gravityScale = id == 12 || id == 14 || id == 24 ? 1 : id == 21 || id == 26 ? -1 : 0;
            s.isDown = id == 12;
            if (id == 22 || id == 25) g.add<Assets.scripts.unitl.TurnObj>();
            if (id >= 9)
            {
                // The ones that stay where they are put start asleep, so nothing pushes them about.
                if (body.gravityScale == 0) body.Sleep();
                s.skillXLNumConst = 0;
                s.skillLifeNum = 120;
                g.add<EffRemoveTime>().destoryTime = 3f;
            }
            return g;
        }

        static GameObject item(string name)
        {
            GameObject g = obj(name);
            g.add<ChaosItemMediator>();
            g.add<CircleCollider2D>();
            g.add<Rigidbody2D>().gravityScale = 3;
            return g;
        }

        /// <summary>
        /// An enemy body as the character asset builds it, on layer 1: ActionMediator, Character with its animator and body,
        /// the tinted parts, a 1 x 2 box and gravity.
        /// </summary>
        public static ActionMediator enemy(string name, Transform parent, float x, float y, int id, int hp, int at)
        {
            GameObject g = obj(name, parent, x, y);
            g.layer = 1;
            ActionMediator a = g.add<ActionMediator>();
            a.isBoss = false;
            a.id = id;
            a.hp = hp;
            a.at = at;
            a.attackFW = 3;
            a.dropChaosNum = 2;
            Character c = g.add<Character>();
            c.Animator = obj("Animator", g.transform).add<Animator>();
            foreach (string part in new[] { "Head", "Helmet", "MeleeWeapon", "Eyes" })
                obj(part, c.Animator.transform).add<SpriteRenderer>();
            c.BodyPelvisRenderer = obj("BodyPelvis", c.Animator.transform).add<SpriteRenderer>();
            g.add<Rigidbody2D>().gravityScale = 3;
            g.add<BoxCollider2D>().size = new Vector2(1, 2);
            return a;
        }

        public static MoveMonsterAIControl walker(Transform parent, float x, float y, int id, float moveStart, float moveEnd)
        {
            MoveMonsterAIControl w = enemy("m_" + id, parent, x, y, id, 40, 5).gameObject.add<MoveMonsterAIControl>();
            w.moveStart = moveStart;
            w.moveEnd = moveEnd;
            return w;
        }

        /// <summary>
        /// A turret: it fires its skill at its interval and, not being an "m_" monster, does not hurt on touch. Its body is
        /// kinematic, so it stays where it is placed.
        /// </summary>
        public static SkillMonsterAIControl shooter(Transform parent, float x, float y, int id, int skillId)
        {
            ActionMediator a = enemy("turret_" + id, parent, x, y, id, 40, 5);
            a.useSkillId = skillId;
            a.GetComponent<Rigidbody2D>().isKinematic = true;
            SkillMonsterAIControl s = a.gameObject.add<SkillMonsterAIControl>();
            s.isLeft = true;
            s.skillTime = 120;
            return s;
        }
    }
}
