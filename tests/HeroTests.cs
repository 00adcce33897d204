/*
 * Drives the hero on map 0 through key input: walking (including a rebound key), turning, jumping,
 * the air dash and its chaos charge, the wall kick, camera follow, HUD hp, and death by falling
 * followed by a reload. Most tests enter through Game.inMap, whose 150-tick wait outlasts the map
 * overlay. The first test enters the map by hand with a shorter wait so that it can press keys
 * while the overlay is still up.
 */
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HeroTests
    {
        [Fact]
        public void moveKeysWalkTheHeroOnlyOnceTheOverlayIsGone()
        {
            Example.Host h = Game.title(() => { PlayerPrefs.SetString("id_0_datetime", "then"); PlayerPrefs.SetString("key_moveR", "L"); });
            h.press("startBtn");
            h.wait(40);
            h.press("slot1/start");
            h.wait(30);
            h.key("L", 5);
            Assert.Equal(11.1f, Game.hero.transform.position.x, 3);
            h.wait(40);
            h.key("L", 60);
            h.wait(5);
            float x = Game.hero.transform.position.x;
            Assert.True(x > 13, "walked right to " + x);
            h.wait(30);
            Assert.Equal(x, Game.hero.transform.position.x, 3);
            h.key("A", 30);
            Assert.Equal(180f, Game.hero.transform.eulerAngles.y);
        }

        [Fact]
        public void jumpLandsWithChaosRefilledAndAnAirDashSpendsIt()
        {
            Example.Host h = Game.inMap();
            ActionMediator a = Game.hero.GetComponent<ActionMediator>();
            h.key("Space", 10);
            Assert.True(Game.hero.transform.position.y > 7);
            h.key("E");
            Assert.Equal(0, a.chaos);
            h.wait(20);
            Assert.True(Game.hero.transform.position.x < 10, "dashed left to " + Game.hero.transform.position.x);
            float x = Game.hero.transform.position.x;
            h.key("E");
            h.wait(10);
            Assert.Equal(x, Game.hero.transform.position.x, 3);
            h.wait(90);
            Assert.Equal(6.17f, Game.hero.transform.position.y, 2);
            Assert.Equal(1, a.chaos);
        }

        [Fact]
        public void aWallKickPushesOffTheWallAndTheHeroStandsWhereHeLands()
        {
            Example.Host h = Game.inMap();
            h.walkTo(38);
            h.keyDown("D");
            h.wait(1);
            h.key("Space", 20);
            h.keyUp("D");
            Assert.Equal(38.5f, Game.hero.transform.position.x, 2);
            h.key("Space", 3);
            h.wait(60);
            float x = Game.hero.transform.position.x;
            Assert.True(x < 37, "kicked off to " + x);
            h.wait(60);
            Assert.Equal(x, Game.hero.transform.position.x, 2);
            Assert.Equal(6.17f, Game.hero.transform.position.y, 2);
        }

        [Fact]
        public void cameraFollowsTheHero()
        {
            Example.Host h = Game.inMap();
            Transform cam = Camera.main.transform;
            Assert.Equal(11.1f, cam.position.x, 2);
            h.key("D", 120);
            h.wait(120);
            Assert.Equal(Game.hero.transform.position.x, cam.position.x, 1);
        }

        [Fact]
        public void hudShowsTheHeroHp()
        {
            Example.Host h = Game.inMap();
            Assert.Contains("panel mainPanel(Clone): 30/30 | 100/100 | 0 | Map 0", h.show());
            Game.hero.GetComponent<ActionMediator>().subHp(7);
            h.wait(1);
            Assert.Contains("panel mainPanel(Clone): 23/30", h.show());
        }

        [Fact]
        public void fallingBelowDeathYShowsTheLoseTextAndReloadsAtFullHp()
        {
            Example.Host h = Game.inMap();
            h.key("A", 200);
            h.wait(150);
            Assert.Contains("panel hei: You died", h.show());
            h.wait(360);
            Assert.Equal("map0", Engine.sceneName);
            Assert.Equal(30, Game.hero.GetComponent<ActionMediator>().hp);
            Assert.Equal(new Vector3(11.1f, 6.17f, 0), Game.hero.transform.position);
        }
    }
}
