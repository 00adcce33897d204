using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.unitl;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>What each map stand-in holds besides its floors.</summary>
    public static partial class Maps
    {
        public static void fill(int id, SceneMediator m, Transform root)
        {
            float low = System.Linq.Enumerable.Min(GamePorxy.getInstance().mapPosDic[id].Values, p => p.y);
            m.deathY = (id >= 2 && id <= 21 ? System.Math.Min(low, arena(id).y) : low) - 20;
            if (id == 0) map0(m, root);
            if (id == 1) map1(m, root);
            if (id == 2 || id == 7) savePoint(m, root, GamePorxy.getInstance().mapPosDic[id][0].x + 5, GamePorxy.getInstance().mapPosDic[id][0].y);
            if (id == 23) map23(m, root);
            if (id >= 2 && id <= 21) bossMap(id, m, root);
            if (id == 24) map24(root);
            if (id == 25) map25(root);
        }

        /// <summary>
        /// The hazards along a long floor right of spawn 0: spikes, a fire, a hanging rock, a poison barrel and fog, thin
        /// ice over a gap, a snowball and a saw far off.
        /// </summary>
        static void map24(Transform root)
        {
            Scenes.floor("floor_a", root, 51, 4.67f, 20, 1);
            Scenes.floor("floor_b", root, 132, 4.67f, 136, 1);
            GameObject ice = Scenes.floor("floor_ice", root, 62, 4.67f, 2, 1);
            ice.add<SpriteRenderer>();
            ice.add<BingcengMediator>();
            Scenes.floor("dici", root, 16, 5.42f, 1, 0.5f).add<DiciMediator>();
            Scenes.floor("huo", root, 22, 5.67f, 1, 1).add<HuoMediator>();
            GameObject rock = Scenes.floor("shishun", root, 30, 11, 1, 1);
            rock.add<Rigidbody2D>().gravityScale = 0;
            rock.add<ShiShunMediator>();
            GameObject barrel = obj("dutong", root, 45, 6.17f);
            barrel.add<SpriteRenderer>();
            barrel.add<DutongMediator>();
            WuMediator fog = obj("wu", root, 52, 6.17f).add<WuMediator>();
            fog.maxDistance = 2;
            fog.removeTime = 60 * 60;
            GameObject ball = obj("xueqiu", root, 110, 6.17f);
            ball.add<CircleCollider2D>().radius = 1;
            Rigidbody2D body = ball.add<Rigidbody2D>();
            body.mass = 100;
            ball.add<XueqiuMediator>();
            Scenes.floor("dianju", root, 190, 5.17f, 2, 2).add<DianjuMediator>();
        }

        /// <summary>
        /// Platforms and movers: a moving floor across a gap, a minecart to a wall that opens, and a spinning, a drifting
        /// and a bobbing decoration.
        /// </summary>
        static void map25(Transform root)
        {
            MoveFloorMediator lift = Scenes.floor("floor_move", root, 34, 3.5f, 4, 1).add<MoveFloorMediator>();
            lift.startPos = new Vector3(34, 3.5f, 0);
            lift.endPos = new Vector3(56, 3.5f, 0);
            Scenes.floor("floor_c", root, 90, 3.5f, 60, 1);
            KuangcheMediator cart = Scenes.floor("floor_cart", root, 70, 4.5f, 3, 1).add<KuangcheMediator>();
            cart.startPos = new Vector3(70, 4.5f, 0);
            cart.endPos = new Vector3(100, 4.5f, 0);
            cart.reQiang = Scenes.floor("floor_qiang", root, 110, 10, 2, 12);
            thing("turn", root, 10, 9).add<TurnObj>().isTurn = true;
            obj("cloud", root, 0, 15).add<MoveBackObj>();
            obj("bob", root, 20, 9).add<MoveUpDown>();
        }

        static GameObject thing(string name, Transform root, float x, float y = 6.17f) => sprite(name, root, name, x, y);

        /// <summary>A save point: unlit (csz_no) until talked to, then lit (csz), which opens the travel map.</summary>
        static void savePoint(SceneMediator m, Transform root, float x, float y)
        {
            m.csz = thing("csz", root, x, y);
            m.csz_no = thing("csz_no", root, x, y);
        }

        /// <summary>A timed map: after five seconds its talk shows and its hidden portal to map 24 opens, after a warning.</summary>
        static void map23(SceneMediator m, Transform root)
        {
            Vector3 spawn = GamePorxy.getInstance().mapPosDic[23][0];
            m.time = 5;
            m.timeUpTalk = 28;
            m.timeUpNpcId = 1;
            m.timeUpCSId = 0;
            m.removeTalk = 29;
            m.csArr = new[] { thing("portal", root, spawn.x + 5, spawn.y) };
            m.csMapIdArr = new[] { 24 };
            m.csMapPosArr = new[] { 0 };
            m.csMapIsCtrArr = new[] { true };
        }

        /// <summary>
        /// The fighting ground: a long floor with two monsters standing close to the spawn (one in front, one behind), a
        /// walker on patrol, a shooter, and the lightning assassin.
        /// </summary>
        static void map1(SceneMediator m, Transform root)
        {
            Scenes.floor("floor_long", root, 80, 4.67f, 80, 1);
            Prefabs.enemy("m_1", root, 14, 6.17f, 1, 20, 5);
            Prefabs.enemy("m_2", root, 8, 6.17f, 2, 20, 5);
            Prefabs.walker(root, 55, 6.17f, 4, 50, 60);
            Prefabs.shooter(root, 85, 6.17f, 6, 16);
            Prefabs.enemy("m_8", root, 100, 6.17f, 8, 40, 5).gameObject.add<Assets.scripts.skill.LeiYi>();
            TSCMediator tsc = obj("launcher", root, 110, 6.17f).add<TSCMediator>();
            tsc.pan = thing("pan", tsc.transform, 0, 0);
            tsc.gan = thing("gan", tsc.transform, 0, 1);
        }

        /// <summary>
        /// The first map: its floor ends in a ledge at x 1 on the left and meets a wall at x 40 on the right. Along it stand
        /// the fountain, a sign, an NPC who leaves after talking and opens a hidden portal, two chests and a portal to map 1.
        /// </summary>
        static void map0(SceneMediator m, Transform root)
        {
            Scenes.floor("floor_wall", root, 40, 10, 2, 12);
            obj("fountain", root, 4, 6.17f).add<HFMediator>();
            m.paiziArr = new[] { thing("sign", root, 16) };
            m.paiziStrArr = new[] { 1 };
            m.npcArr = new[] { thing("npc", root, 21) };
            m.npcGTHArr = new[] { thing("npcMark", root, 21, 8) };
            m.npcIdArr = new[] { 1 };
            m.npcStrArr = new[] { 7 };
            m.npcTalkOverRemove = new[] { true };
            m.npcRemoveCsId = 1;
            m.boxArr = new[] { thing("chest1", root, 26), thing("chest3", root, 31) };
            m.boxIdArr = new[] { 1, 3 };
            m.csArr = new[] { thing("portal", root, 36), thing("hiddenPortal", root, 38.5f) };
            m.csArr[1].SetActive(false);
            m.csMapIdArr = new[] { 1, 1 };
            m.csMapPosArr = new[] { 0, 0 };
            m.csMapIsCtrArr = new[] { true, false };
        }
    }
}
