/*
 * Tests the map objects the hero uses with W: range prompts, NPC talk that pauses time, chests,
 * portals, save points with travel, a timed map, the fountain and a launcher. Walking uses the
 * walkTo helper or places the hero directly. Several tests start a second game with Game.inMap and
 * preset PlayerPrefs to check that a state saved under the slot's id_0_ keys is honoured on load.
 */
using System.Linq;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        [Fact]
        public void thePromptShowsInRangeAndAnNpcTalksWithTheKeyNameSplicedIn()
        {
            Example.Host h = Game.inMap(0, 0, () => PlayerPrefs.SetString("key_tf", "K"));
            Assert.DoesNotContain("panel tsWord", h.show());
            h.walkTo(16);
            Assert.Contains("panel tsWord(Clone): Press W (1)", h.show());
            h.walkTo(21);
            Assert.Contains("panel tsWord(Clone): Press W (2)", h.show());
            h.key("W");
            h.wait(20);
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("Open the skill tree with K. | Villager 1", h.show());
            h.press("talkPanelBtn");
            h.wait(20);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(GameObject.Find("npc"));
            Assert.NotNull(GameObject.Find("hiddenPortal"));
            h.walkTo(12);
            Assert.DoesNotContain("panel tsWord", h.show());
        }

        [Fact]
        public void aChestDropsItsChaosItemsAndStaysOpenedAfterAReload()
        {
            Example.Host h = Game.inMap();
            h.walkTo(26);
            h.key("W");
            h.wait(2);
            Assert.Equal(5, Engine.Objects.Count(g => g.name == "chaosItem(Clone)"));
            Assert.Null(GameObject.Find("chest1"));
            h.wait(300);
            Assert.Equal(25, PlayerPrefs.GetInt("id_0_point"));
            h = Game.inMap(0, 0, () => { PlayerPrefs.SetInt("id_0_openBox_1", 1); });
            Assert.Null(GameObject.Find("chest1"));
            Assert.NotNull(GameObject.Find("chest3"));
        }

        [Fact]
        public void aTalkKeyPortalLoadsItsMapAtItsSpawnAndSavesIt()
        {
            Example.Host h = Game.inMap();
            h.walkTo(36);
            Assert.Equal("map0", Engine.sceneName);
            h.key("W");
            h.wait(60);
            Assert.Equal("map1", Engine.sceneName);
            Assert.Equal(1, PlayerPrefs.GetInt("id_0_mapId"));
            Assert.Equal(new Vector3(11.1f, 6.17f, 0), Game.hero.transform.position);
        }

        [Fact]
        public void aLitSavePointMakesItsMapATravelChoice()
        {
            Example.Host h = Game.inMap(7, 0);
            Vector3 csz = GamePorxy.getInstance().mapPosDic[7][0] + new Vector3(5, 0, 0);
            h.walkTo(csz.x);
            h.key("W");
            h.wait(5);
            Assert.Equal(1, PlayerPrefs.GetInt("id_0_csz_7"));
            h = Game.inMap(2, 0, () => PlayerPrefs.SetInt("id_0_csz_7", 1));
            h.walkTo(GamePorxy.getInstance().mapPosDic[2][0].x + 5);
            h.key("W");
            h.wait(5);
            h.key("W");
            h.wait(30);
            Assert.Equal(0f, Time.timeScale);
            Assert.Throws<System.ArgumentException>(() => h.press("place1/go"));
            Assert.Throws<System.ArgumentException>(() => h.press("place3/go"));
            h.press("place2/go");
            h.wait(60);
            Assert.Equal("map7", Engine.sceneName);
            Assert.Equal(GamePorxy.getInstance().mapPosDic[7][0], Game.hero.transform.position);
        }

        [Fact]
        public void aTimedMapOpensItsPortalAfterItsTimeWhichLeadsOnAfterAWarning()
        {
            Example.Host h = Game.inMap(23, 0);
            Assert.Null(GameObject.Find("portal"));
            h.wait(240);
            Assert.NotNull(GameObject.Find("portal"));
            Assert.Contains("panel talkPanel(Clone): Message scene23_1. | Villager 1", h.show());
            h.press("talkPanelBtn");
            h.wait(20);
            h.walkTo(GameObject.Find("portal").transform.position.x);
            h.key("W");
            h.wait(30);
            Assert.Contains("panel ChangeSceneTalk(Clone): Message npc_4.", h.show());
            h.press("ChangeSceneTalkBtn");
            h.wait(200);
            Assert.Equal("map24", Engine.sceneName);
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("panel hei", h.show());
            h.key("D", 30);
            Assert.True(Game.hero.transform.position.x > 11.5f, "hero at " + Game.hero.transform.position);
        }

        [Fact]
        public void theFountainRefillsOnce()
        {
            Example.Host h = Game.inMap(0, 0, () => PlayerPrefs.SetInt("id_0_huoLv", 1));
            ActionMediator hero = Game.hero.GetComponent<ActionMediator>();
            hero.subHp(10);
            GamePorxy.getInstance().heroVO.mp = 50;
            h.walkTo(5);
            h.key("W");
            Assert.Equal(30, hero.hp);
            Assert.Equal(100, GamePorxy.getInstance().heroVO.mp);
            hero.subHp(10);
            h.wait(130);
            h.key("W");
            Assert.Equal(20, hero.hp);
        }

        [Fact]
        public void theLauncherFlingsTheHeroUpAndRightOntoTheWayToMapTwo()
        {
            Example.Host h = Game.inMap(1, 0);
            Game.hero.transform.position = new Vector3(109f, 6.17f, 0);
            h.wait(5);
            Assert.Contains("panel tsWord(Clone): Press W (8)", h.show());
            h.key("W");
            h.wait(20);
            Assert.True(Game.hero.transform.position.y > 10, "flung to " + Game.hero.transform.position);
            Assert.True(Game.hero.transform.position.x > 109.1f);
            h.wait(300);
            Assert.False(Game.hero.GetComponent<ActionMediator>().isDead);
            Assert.Equal(6.17f, Game.hero.transform.position.y, 2);
            h.walkTo(190);
            h.key("W");
            h.wait(60);
            Assert.Equal("map2", Engine.sceneName);
        }
    }
}
