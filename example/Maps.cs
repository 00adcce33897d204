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
            if (id == 22) portal(m, root, 21, 23);
            if (id == 23) map23(m, root);
            if (id >= 2 && id <= 21) bossMap(id, m, root);
            if (id == 7) door(m, root);
            if (id == 21) ledge();
            if (id == 24) map24(m, root);
            if (id == 25) map25(m, root);
        }

        /// <summary>
        /// Map 7's arena stands out of a jump's reach above spawn 0: beside the arena's reward portal, a door on the way leads
        /// up to spawn 1 by the arena.
        /// </summary>
        static void door(SceneMediator m, Transform root)
        {
            m.csArr = new[] { m.csArr[0], thing("door", root, 21.5f, 5) };
            m.csMapIdArr = new[] { m.csMapIdArr[0], 7 };
            m.csMapPosArr = new[] { m.csMapPosArr[0], 1 };
            m.csMapIsCtrArr = new[] { m.csMapIsCtrArr[0], true };
        }

        /// <summary>Map 21's spawn 0 is a ledge that ends at the spawn, so the icicles boss 21 drops over x 0..17 fall past it.</summary>
        static void ledge()
        {
            BoxCollider2D floor = GameObject.Find("floor_0").GetComponent<BoxCollider2D>();
            floor.transform.localPosition = new Vector3(-4.75f, -1.5f, 0);
            floor.size = new Vector2(10.5f, 1);
        }

        /// <summary>The map's one portal: at x on the ground, to spawn 0 of the next map, by the talk key unless onArrival.</summary>
        static void portal(SceneMediator m, Transform root, float x, int to, float y = 6.17f, bool onArrival = false)
        {
            m.csArr = new[] { thing("portal", root, x, y) };
            m.csMapIdArr = new[] { to };
            m.csMapPosArr = new[] { 0 };
            m.csMapIsCtrArr = new[] { !onArrival };
        }

        /// <summary>
        /// The hazards along a long floor right of spawn 0: spikes, a fire, a hanging rock, a poison barrel and fog, thin
        /// ice over a gap, a snowball, the portal to map 25 and, past it, a saw.
        /// </summary>
        static void map24(SceneMediator m, Transform root)
        {
            portal(m, root, 150, 25);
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
            body.mass = 5;
            ball.add<XueqiuMediator>();
            Scenes.floor("dianju", root, 190, 5.17f, 2, 2).add<DianjuMediator>();
        }

        /// <summary>
        /// Platforms and movers: a moving floor across a gap, a minecart through a wall that opens to the portal at its end,
        /// which takes the rider on to map 26, and a spinning, a drifting and a bobbing decoration.
        /// </summary>
        static void map25(SceneMediator m, Transform root)
        {
            MoveFloorMediator lift = Scenes.floor("floor_move", root, 34, 3.5f, 4, 1).add<MoveFloorMediator>();
            lift.startPos = new Vector3(34, 3.5f, 0);
            lift.endPos = new Vector3(56, 3.5f, 0);
            Scenes.floor("floor_c", root, 90, 3.5f, 60, 1);
            KuangcheMediator cart = Scenes.floor("floor_cart", root, 70, 4.5f, 3, 1).add<KuangcheMediator>();
            cart.startPos = new Vector3(70, 4.5f, 0);
            cart.endPos = new Vector3(100, 4.5f, 0);
            cart.reQiang = Scenes.floor("floor_qiang", root, 90, 10, 2, 12);
            portal(m, root, 99, 26, 6, true);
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
            portal(m, root, spawn.x + 5, 24, spawn.y);
        }

        /// <summary>
        /// The fighting ground: a long floor with two monsters standing close to the spawn (one in front, one behind), a
        /// walker on patrol, a shooter, the lightning assassin and the launcher, whose throw lands on a floor far right with
        /// the portal to map 2.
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
            Scenes.floor("floor_landing", root, 180, 4.67f, 40, 1);
            portal(m, root, 190, 2);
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
