using System;
using System.Linq;
using Assets.scripts.control;
using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.skill;
using UnityEngine;
using static Example.Build;

namespace Example
{
    static partial class Prefabs
    {
        static void registerBosses()
        {
            for (int i = 2; i <= 21; i++)
            {
                int id = i;
                Engine.RegisterPrefab("boss/m_boss_" + id, () => boss(id));
            }
        }

        /// <summary>
        /// A boss: the enemy body with isBoss, its id and stats, the runestone of its number as its drop, its AI placed at the arena (moveStart, or the two posts
        /// ten units either side), its weapon children, and LeiYi for the bosses that call down lightning.
        /// </summary>
        static GameObject boss(int id)
        {
            ActionMediator a = enemy("m_boss_" + id, null, 0, 0, id, id == 14 ? 600 : 60 + 20 * id, 5);
            a.isBoss = true;
            a.dropChaosNum = 3;
            a.dropItemId = id;
            GameObject g = a.gameObject;
            Type ai = typeof(BossAIBase).Assembly.GetTypes().First(t => t.Name == "BossAI" + id + "Control");
            BossAIBase b = (BossAIBase)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(ai).Invoke(g, null);
            Vector3 pos = Maps.arena(id);
            set(b, "moveStart", pos.x);
            set(b, "onePos", pos.x + 10);
            set(b, "twoPos", pos.x - 10);
            foreach (string weapon in new[] { "wuqi", "wuqi1", "wuqi2" })
                if (ai.GetField(weapon) != null)
                {
                    GameObject w = obj(weapon, g.transform, 1, 0);
                    w.add<SpriteRenderer>();
                    ai.GetField(weapon).SetValue(b, w);
                }
            if (id == 4 || id == 9 || id == 20) g.add<LeiYi>();
            return g;
        }

        static void set(object o, string field, float value) => o.GetType().GetField(field)?.SetValue(o, value);
    }

    public static partial class Maps
    {
        /// <summary>
        /// Where a boss stands in its map: 45 units right of spawn 0 at its height, except for the bosses whose AI moves
        /// them to fixed places or whose attacks land there, whose arenas lie there (7 near spawn 1, 14 left of spawn 0; 13,
        /// 18 and 21 below, around the x 0..17 that their rain covers, and 15 at the height its spikes rise from, each
        /// reached by a drop).
        /// </summary>
        public static Vector3 arena(int id)
        {
            Vector3 spawn = GamePorxy.getInstance().mapPosDic[id][0];
            switch (id)
            {
                case 7: return new Vector3(75.7f, 14.67f, 0);
                case 13: return new Vector3(9, -35.5f, 0);
                case 14: return new Vector3(9, spawn.y, 0);
                case 15: return new Vector3(spawn.x + 45, -10, 0);
                case 18: return new Vector3(9, -28, 0);
                case 21: return new Vector3(9, -22, 0);
                default: return new Vector3(spawn.x + 45, spawn.y, 0);
            }
        }

        /// <summary>
        /// A boss arena: a floor long enough for every AI, walls 25 units either side of the boss (opened until the fight),
        /// the camera's stop point, the boss's talks, and the reward portal to the next map and the NPC beside it.
        /// </summary>
        static void bossMap(int id, SceneMediator m, Transform root)
        {
            Vector3 pos = arena(id);
            Scenes.floor("floor_arena", root, pos.x, pos.y - 1.5f, 110, 1);
            m.bossId = id;
            m.bossPos = pos;
            m.bossStartTalk = talk("boss_" + id);
            m.bossDeathTalk = talk("boss_" + id + "_1");
            m.bossFYTalk = m.bossStartTalk;
            m.isFY = id % 2 == 0;
            m.stopPoint = new Vector3(pos.x, pos.y + 4, -30);
            m.removeQiangArr = new[] { Scenes.floor("floor_qiang1", root, pos.x - 25, pos.y + 5, 2, 20), Scenes.floor("floor_qiang2", root, pos.x + 25, pos.y + 5, 2, 20) };
            m.csArr = new[] { thing("rewardPortal", root, pos.x + 10, pos.y) };
            m.csMapIdArr = new[] { id + 1 };
            m.csMapPosArr = new[] { 0 };
            m.csMapIsCtrArr = new[] { true };
            m.bossKillCsId = 0;
            m.npcArr = new[] { thing("rewardNpc", root, pos.x + 5, pos.y) };
            m.npcGTHArr = new[] { thing("rewardNpcMark", root, pos.x + 5, pos.y + 2) };
            m.npcIdArr = new[] { 2 };
            m.npcStrArr = new[] { 8 };
            m.npcTalkOverRemove = new[] { false };
            m.bossKillNpcId = 0;
        }

        /// <summary>The message id whose text is that of the key, as the designer picks it from the table; 0 for none.</summary>
        static int talk(string key)
        {
            if (!GamePorxy.getInstance().getLanguage().TryGetValue(key, out string text)) return 0;
            return GamePorxy.getInstance().stringMsg.strMsgDic.FirstOrDefault(kv => kv.Value == text).Key;
        }
    }
}
