/*
 * Checks combat on map 1 through input and scene queries: melee kills, contact damage with a short
 * invincible spell, a patrolling walker and a shooter's shot, chaos item pickups, a charged fire
 * skill and a burn debuff. Each test starts its own game through Game.inMap, which resets the
 * singletons and the prefs file, so no test sees another's state. Results are read from
 * ActionMediator hp, named objects in Engine.Objects and the panel text returned by h.show().
 */
using System.Linq;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        /// <summary>
        /// Continues slot 1 at map 1, spawn 0. The optional before callback runs after the save
        /// keys are written, so it can add prefs such as a skill level.
        /// </summary>
        static Example.Host map1(System.Action before = null) => Game.inMap(1, 0, before);
        /// <summary>
        /// Returns null when no object has that name, which tests use to assert a kill. Reading .hp
        /// on a missing name throws instead.
        /// </summary>
        static ActionMediator enemy(string name) => GameObject.Find(name)?.GetComponent<ActionMediator>();

        [Fact]
        public void meleeHitsTheEnemyInFrontAndNotTheOneBehindAndTheAssassinStrikesBackWithLightning()
        {
            Example.Host h = map1();
            h.key("Mouse0");
            h.wait(20);
            Assert.Null(enemy("m_1"));
            Assert.Equal(20, enemy("m_2").hp);
            Assert.Contains("panel subHp(Clone): -20", h.show());
            h.wait(60);
            // The popup must be gone 80 ticks after the swing.
            Assert.DoesNotContain("subHp", h.show());
            Game.hero.transform.position = new Vector3(98.5f, 6.17f, 0);
            h.key("Mouse0");
            h.wait(30);
            Assert.Equal(20, enemy("m_8").hp);
            Assert.Equal(25, Game.hero.GetComponent<ActionMediator>().hp);
        }

        [Fact]
        public void touchingAMonsterCostsHpAndLeavesTheHeroInvincibleForAMoment()
        {
            Example.Host h = map1();
            h.key("D", 90);
            ActionMediator hero = Game.hero.GetComponent<ActionMediator>();
            Assert.Equal(25, hero.hp);
            Assert.Equal(2, Game.hero.layer);
            Assert.Contains("panel mainPanel(Clone): 25/30", h.show());
            h.key("D", 30);
            Assert.Equal(25, hero.hp);
            Assert.True(Game.hero.transform.position.x > 15, "passed the monster to " + Game.hero.transform.position.x);
            h.wait(100);
            Assert.Equal(1, Game.hero.layer);
        }

        [Fact]
        public void aWalkerPatrolsAndAShootersShotHurtsTheHeroInItsLineOnceAndIsGone()
        {
            Example.Host h = map1();
            Game.hero.transform.position = new Vector3(72, 6.17f, 0);
            ActionMediator hero = Game.hero.GetComponent<ActionMediator>();
            float min = 99, max = 0;
            bool hit = false;
            for (int i = 0; i < 600; i++)
            {
                h.wait(1);
                float x = enemy("m_4").transform.position.x;
                min = System.Math.Min(min, x);
                max = System.Math.Max(max, x);
                if (hit || hero.hp == 30) continue;
                hit = true;
                Assert.Equal(25, hero.hp);
                Assert.DoesNotContain(Engine.Objects, g => g.name == "mSkill_16");
            }
            Assert.True(min <= 50.5f && max >= 59.5f, "patrolled " + min + ".." + max);
            Assert.True(hit, "the shot never reached the hero");

            // A fresh game for the second part: the hero starts at 62 and m_1 is moved 2 units to
            // his right. The loop waits up to 600 ticks for the first hp loss, then checks both hp
            // values.
            h = map1();
            Game.hero.transform.position = new Vector3(62, 6.17f, 0);
            enemy("m_1").transform.position = new Vector3(64, 6.17f, 0);
            for (int i = 0; i < 600 && Game.hero.GetComponent<ActionMediator>().hp == 30; i++) h.wait(1);
            Assert.Equal(25, Game.hero.GetComponent<ActionMediator>().hp);
            Assert.Equal(20, enemy("m_1").hp);
        }

        [Fact]
        public void aKilledMonstersChaosItemsReachTheHeroForFivePointsEach()
        {
            Example.Host h = map1();
            h.key("Mouse0");
            h.wait(60);
            Assert.Equal(2, Engine.Objects.Count(g => g.name == "chaosItem(Clone)"));
            h.wait(200);
            Assert.Equal(0, Engine.Objects.Count(g => g.name == "chaosItem(Clone)"));
            Assert.Equal(10, PlayerPrefs.GetInt("id_0_point"));
            Assert.Contains("panel mainPanel(Clone): 30/30 | 100/100 | 10 |", h.show());
        }

        [Fact]
        public void aFullyChargedFireSkillCostsItsMpAndHurtsWhileAnEarlyReleaseCostsNothing()
        {
            Example.Host h = map1(() => PlayerPrefs.SetInt("id_0_huoLv", 1));
            h.key("Alpha2");
            h.key("Mouse1", 10);
            h.wait(10);
            Assert.Equal(100, GamePorxy.getInstance().heroVO.mp);
            Assert.Equal(11.1f, Game.hero.transform.position.x, 3);
            Assert.DoesNotContain(Engine.Objects, g => g.name == "skill_1");
            h.key("Mouse1", 40);
            h.wait(10);
            Assert.Equal(80, GamePorxy.getInstance().heroVO.mp);
            Assert.Null(enemy("m_1"));
        }

        [Fact]
        public void aBurnTicksDamageAndEnds()
        {
            Example.Host h = map1();
            ActionMediator hero = Game.hero.GetComponent<ActionMediator>();
            hero.debufMediator.skillDeBuf(5);
            h.wait(61);
            Assert.Equal(29, hero.hp);
            h.wait(300);
            Assert.Equal(27, hero.hp);
            h.wait(120);
            Assert.Equal(27, hero.hp);
        }
    }
}
