/*
 * Drives whole boss encounters through the test host one frame at a time. A test enters a map with
 * Game.inMap, walks the hero toward the boss's arena until Time.timeScale is no longer above 0,
 * closes the talk panel, and then either fights with fightStep or calls the boss's ActionMediator
 * directly. boss looks up the live clone by name on every call, so once the boss is destroyed it
 * gives null, and several loops treat that as a stopping point. The checks read the host's panel
 * text, saved PlayerPrefs, hit points and the animator "type" integer.
 */
using System.Linq;
using Assets.scripts.control;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BossTests
    {
        static float bossX(int id) => Example.Maps.arena(id).x;
        static ActionMediator boss(int id) => GameObject.Find("m_boss_" + id + "(Clone)")?.GetComponent<ActionMediator>();

        /// <summary>Walks into the arena and closes the boss's opening talk, which starts its AI.</summary>
        static Example.Host meet(int id, System.Action before = null)
        {
            // Map 7 starts the hero at entry 1 of mapPosDic; every other id starts at entry 0.
            int pos = id == 7 ? 1 : 0;
            Example.Host h = Game.inMap(id, pos, before);
            // The hero walks left with A when its start lies right of the arena's x, and right
            // with D otherwise; for example, a start at 30 with the arena at 20 gives A.
            string key = GamePorxy.getInstance().mapPosDic[id][pos].x > bossX(id) ? "A" : "D";
            h.keyDown(key);
            // This waits at most 1500 frames and ends early once Time.timeScale drops to 0 or
            // below.
            for (int i = 0; i < 1500 && Time.timeScale > 0; i++) h.wait(1);
            h.keyUp(key);
            h.wait(20);
            h.press("talkPanelBtn");
            h.wait(15);
            return h;
        }

        /// <summary>One frame of a player's fight: close in on the boss to within two units, and swing every 10 frames when near.</summary>
        static void fightStep(Example.Host h, int id, int frame)
        {
            // A missing boss gives dx 0, so the hero neither walks nor closes in.
            float dx = boss(id) ? boss(id).transform.position.x - Game.hero.transform.position.x : 0;
            // Both move keys are released every frame, so at most one direction is held at a time.
            h.keyUp("A");
            h.keyUp("D");
            // A dx of 3 holds D and a dx of -5 holds A, while a dx of 1.5 holds neither.
            if (System.Math.Abs(dx) > 2) h.keyDown(dx > 0 ? "D" : "A");
            // Swings happen on frames 0, 10, 20 and so on, and only within 4 units; at a dx of 3
            // the hero both walks and swings.
            if (frame % 10 == 0 && System.Math.Abs(dx) <= 4) h.keyDown("Mouse0");
            h.wait(1);
            // Releasing Mouse0 after one frame makes each swing a fresh press.
            h.keyUp("Mouse0");
        }

        [Fact]
        public void theEncounterRunsFromApproachToSealingAndAKilledBossStaysGone()
        {
            Example.Host h = Game.inMap(2);
            // Before the approach the AI is not running and the boss's name is not on screen.
            Assert.False(boss(2).GetComponent<BossAIBase>().isRun);
            Assert.DoesNotContain("Boss 2", h.show());
            h.keyDown("D");
            for (int i = 0; i < 1500 && Time.timeScale > 0; i++) h.wait(1);
            h.keyUp("D");
            // These are the hero's 30 hit points and the boss's 100, which the damage checks below
            // rely on.
            Assert.Contains("panel mainPanel(Clone): 30/30 | 100/100 | Boss 2 |", h.show());
            Assert.Contains("panel talkPanel(Clone): Boss 2 speaks. | Boss 2", h.show());
            // The camera is placed at the arena's x, not at the hero's.
            Assert.Equal(new Vector3(bossX(2), 10.17f, -30), Camera.main.transform.localPosition);
            Assert.True(boss(2).GetComponent<BossAIBase>().isRun);
            // GameObject.Find only returns active objects, so the later null means the wall is
            // either gone or inactive.
            Assert.True(GameObject.Find("floor_qiang1").activeSelf);
            h.press("talkPanelBtn");
            h.wait(5);
            // 30 damage takes the boss from 100 to 70, and the next 70 takes it to 0.
            boss(2).subHp(30);
            Assert.Equal(70, GamePorxy.getInstance().bossHP);
            Assert.True(GameObject.Find("bossBar").GetComponent<UIPanel>().clipOffset.x > 0);
            boss(2).subHp(70);
            Assert.Equal(0, boss(2).hp);
            // The kill is saved under this key, which the last lines set by hand to check that a
            // killed boss does not return.
            Assert.Equal(1, PlayerPrefs.GetInt("id_0_killBoss_2"));
            Assert.Equal(30, Game.hero.GetComponent<ActionMediator>().hp);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.DoesNotContain("Boss 2 |", h.show());
            Assert.Null(GameObject.Find("floor_qiang1"));
            // The post-fight talk, the reward item panel and the saved equip1 follow in order,
            // each after its own wait.
            h.wait(400);
            Assert.Contains("panel talkPanel(Clone): Boss talk boss_2_1.", h.show());
            h.press("talkPanelBtn");
            h.wait(120);
            Assert.Contains("panel ItemPanel(Clone): Runestone 2", h.show());
            Assert.Equal(1, PlayerPrefs.GetInt("id_0_equip1"));
            h.press("itemBtn");
            h.wait(20);
            // The hero stands 1.5 units left of the boss, where the W prompt appears.
            h.walkTo(boss(2).transform.position.x - 1.5f);
            Assert.Contains("panel tsWord(Clone): Press W (5)", h.show());
            h.key("W");
            h.wait(20);
            h.press("talkPanelBtn");
            h.wait(60);
            Assert.True(GameObject.Find("hei").GetComponent<UIPanel>().alpha > 0);
            h.wait(400);
            Assert.Null(boss(2));
            Assert.NotNull(GameObject.Find("rewardPortal"));
            Assert.NotNull(GameObject.Find("rewardNpc"));

            // The kill flag is set before the map loads, so the boss is never spawned.
            h = Game.inMap(2, 0, () => PlayerPrefs.SetInt("id_0_killBoss_2", 1));
            Assert.Null(boss(2));
        }

        [Theory]
        [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)]
        [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)] [InlineData(11)]
        [InlineData(12)] [InlineData(13)] [InlineData(14)] [InlineData(15)] [InlineData(16)]
        [InlineData(17)] [InlineData(18)] [InlineData(19)] [InlineData(20)] [InlineData(21)]
        public void eachBossAiActsAndHurtsTheHero(int id)
        {
            Example.Host h = meet(id);
            Assert.True(boss(id).GetComponent<BossAIBase>().isRun);
            Vector3 start = boss(id).transform.position;
            bool acted = false;
            // The loop stops once the boss has acted and the hero has lost hit points, or after
            // 3000 frames.
            for (int frames = 0; frames < 3000 && !(acted && Game.hero.GetComponent<ActionMediator>().hp < 30); frames++)
            {
                fightStep(h, id, frames);
                // The boss counts as having acted if it dies, moves by more than the 1e-5
                // tolerance of Vector3 ==, or its animator type leaves 0.
                acted |= !boss(id) || boss(id).transform.position != start || boss(id).animator.GetInteger("type") != 0;
            }
            Assert.True(acted, "boss " + id + " never acted");
            Assert.True(Game.hero.GetComponent<ActionMediator>().hp < 30, "boss " + id + " never hurt the hero");
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void theComboSecondHitReachesAsFarAsTheFirst()
        {
            Example.Host h = meet(10);
            // The boss's attack is waited for by its animator type: 9 here and 10 below.
            for (int i = 0; i < 3000 && boss(10).animator.GetInteger("type") != 9; i++) h.wait(1);
            // A y rotation of 0 faces right and anything else faces left, so ahead points the way
            // the boss faces.
            Vector3 ahead = new Vector3(boss(10).transform.eulerAngles.y == 0 ? 1 : -1, 0, 0);
            // At 12 units the hero must not lose any hit points before type 10 starts.
            Game.hero.transform.position = boss(10).transform.position + ahead * 12;
            int hp = Game.hero.GetComponent<ActionMediator>().hp;
            for (int i = 0; i < 120 && boss(10).animator.GetInteger("type") != 10; i++) h.wait(1);
            Assert.Equal(hp, Game.hero.GetComponent<ActionMediator>().hp);
            // At 8 units exactly one hit of 5 must land within 60 frames.
            Game.hero.transform.position = boss(10).transform.position + ahead * 8;
            h.wait(60);
            Assert.Equal(hp - 5, Game.hero.GetComponent<ActionMediator>().hp);
        }

        [Fact]
        public void aHitAsTheHoverVolleyStartsStartsNoOtherAttackBeforeTheVolleyEnds()
        {
            Example.Host h = meet(7);
            Game.hero.transform.position = new Vector3(40, Game.hero.transform.position.y, 0);
            // A ShieldGreen clone appearing marks the start of the volley.
            for (int i = 0; i < 1500 && GameObject.Find("ShieldGreen(Clone)") == null; i++) h.wait(1);
            // The boss takes its hit on the first frame the shield is seen.
            boss(7).subHp(10);
            int frames = 0;
            for (; frames < 300 && GameObject.Find("ShieldGreen(Clone)") != null; frames++)
            {
                // While the shield lasts, the boss must never enter type 8, only one shield may
                // exist, and no mSkill_14 may be parented to the boss.
                Assert.NotEqual(8, boss(7).animator.GetInteger("type"));
                Assert.Equal(1, Engine.Objects.Count(g => g.name == "ShieldGreen(Clone)"));
                Assert.DoesNotContain(Engine.Objects, g => g.name == "mSkill_14" && g.transform.parent == boss(7).transform);
                h.wait(1);
            }
            Assert.True(frames < 300, "the volley never ended");
        }

        [Theory]
        [InlineData(13, "mSkill_12")] [InlineData(21, "mSkill_26")]
        public void theRainAndSpikesABossCallsOverItsArenaReachTheHero(int id, string rain)
        {
            Example.Host h = meet(id);
            ActionMediator hero = Game.hero.GetComponent<ActionMediator>();
            bool hit = false;
            for (int frames = 0; frames < 3000 && !hit; frames++)
            {
                int hp = hero.hp;
                fightStep(h, id, frames);
                // A frame counts as a hit only if hit points dropped during it while a rain object
                // was within 2.5 units of the hero, so a plain melee hit with no rain nearby does
                // not count.
                hit = hero.hp < hp && Engine.Objects.Any(g => g.name == rain && Vector3.Distance(g.transform.position, Game.hero.transform.position) < 2.5f);
            }
            Assert.True(hit, rain + " never reached the hero");
        }
    }
}
