/*
 * Covers the save-slot panel opened from the title: new game, start, deletion with a confirm step,
 * the intro scene, and where a started map puts the hero. Slot 1 uses id_0_ prefs keys and slot 2
 * uses id_1_ keys. Each savePanel call boots a fresh game.
 */
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        /// <summary>
        /// Boots to the title, presses start and waits 40 ticks until the slot buttons respond.
        /// </summary>
        static Example.Host savePanel(System.Action before = null)
        {
            Example.Host h = Game.title(before);
            h.press("startBtn");
            h.wait(40);
            return h;
        }

        /// <summary>
        /// Prepares a used slot 2 saved at map 3, spawn 1.
        /// </summary>
        static void usedSlot2() { PlayerPrefs.SetString("id_1_datetime", "then"); PlayerPrefs.SetInt("id_1_mapId", 3); PlayerPrefs.SetInt("id_1_posId", 1); }

        [Fact]
        public void newGameSavesADateAndPlaysTheIntroWhileStartGoesToTheSavedMap()
        {
            Example.Host h = savePanel();
            h.press("slot1/new");
            Assert.NotEqual("", PlayerPrefs.GetString("id_0_datetime"));
            h.wait(120);
            Assert.Equal("startCG", Engine.sceneName);

            h = savePanel(usedSlot2);
            Assert.Contains("Start | Delete | Map 3 | 0 | New | Empty", h.show());
            h.press("slot2/start");
            h.wait(120);
            Assert.Equal("map3", Engine.sceneName);
            Assert.Equal(new Vector3(144.67f, 7.74f, 0), GamePorxy.getInstance().myHero.transform.position);
        }

        [Fact]
        public void deleteAsksFirstAndOnlyOkEmptiesTheSlot()
        {
            Example.Host h = savePanel(() => { usedSlot2(); PlayerPrefs.SetInt("id_1_killBoss_21", 1); });
            h.press("slot2/delete");
            Assert.Contains("panel okPanel(Clone): Delete this save?", h.show());
            h.press("slot1/new");
            Assert.Equal("", PlayerPrefs.GetString("id_0_datetime"));
            h.press("okCancel");
            Assert.Equal("then", PlayerPrefs.GetString("id_1_datetime"));
            Assert.DoesNotContain("okPanel", h.show());
            h.press("slot2/delete");
            h.press("okBtn");
            Assert.Equal("", PlayerPrefs.GetString("id_1_datetime"));
            Assert.Equal(0, PlayerPrefs.GetInt("id_1_killBoss_21"));
            Assert.Contains("panel savePanel(Clone): New | Empty | New | Empty", h.show());
        }

        [Fact]
        public void introShowsCaptionOneFirstAndEndsInMapZero()
        {
            Example.Host h = savePanel();
            h.press("slot1/new");
            h.wait(100);
            Assert.Equal("startCG", Engine.sceneName);
            h.wait(80);
            Assert.Contains("panel txtPanel: Intro caption 1", h.show());
            h.wait(2100);
            Assert.Equal("map0", Engine.sceneName);
        }

        [Fact]
        public void enteringAMapPutsTheHeroOnItsSpawnFacingTheOtherAndStanding()
        {
            Example.Host h = savePanel(usedSlot2);
            h.press("slot2/start");
            h.wait(200);
            GameObject hero = GamePorxy.getInstance().myHero;
            Assert.Equal(new Vector3(144.67f, 7.74f, 0), hero.transform.position);
            Assert.Equal(180f, hero.transform.eulerAngles.y);
            Assert.Equal(0f, hero.GetComponent<Rigidbody2D>().velocity.y, 3);
        }
    }
}
