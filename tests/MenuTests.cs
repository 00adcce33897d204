/*
 * Drives the skill tree (O), the runestone menu (I) and the pause menu (Escape) by pressing named
 * buttons. Each step is checked both in the saved PlayerPrefs keys and in the live heroVO fields.
 * Each menu needs 40 ticks after its key before its buttons respond, the same wait the tests give
 * the other panels.
 */
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Shorthand for the current hero data, read anew on each use.
        /// </summary>
        static HeroVO vo => GamePorxy.getInstance().heroVO;

        [Fact]
        public void aSchoolLevelIsBoughtAtItsPriceOnlyWhenThePointsSuffice()
        {
            Example.Host h = Game.inMap(0, 0, () => PlayerPrefs.SetInt("id_0_point", 150));
            h.key("O");
            h.wait(40);
            Assert.Equal(0f, Time.timeScale);
            h.press("school2");
            h.hover("level1", true);
            Assert.Contains("Fire 1 | Fire school, level 1. | 150 | 100", h.show());
            h.press("lvup");
            Assert.Equal(50, PlayerPrefs.GetInt("id_0_point"));
            Assert.Equal(1, PlayerPrefs.GetInt("id_0_huoLv"));
            Assert.Equal(2, PlayerPrefs.GetInt("id_0_skill2"));
            Assert.Equal(1, vo.skillArr[1]);
            h.press("lvup");
            Assert.Equal(50, vo.point);
            Assert.Equal(1, vo.huoLv);
            h.press("skillExit");
            h.wait(30);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void draggingASkillSlotOntoAnotherSwapsAndSavesThem()
        {
            Example.Host h = Game.inMap(0, 0, () => { PlayerPrefs.SetInt("id_0_huoLv", 1); PlayerPrefs.SetInt("id_0_skill2", 2); });
            h.key("O");
            h.wait(40);
            Assert.False(h.drag("slot3", "slot1"));
            Assert.True(h.drag("slot1", "slot2"));
            Assert.Equal(2, PlayerPrefs.GetInt("id_0_skill1"));
            Assert.Equal(1, PlayerPrefs.GetInt("id_0_skill2"));
            Assert.Equal("skill000", GameObject.Find("slot2").GetComponent<UISprite>().spriteName);
            Assert.True(h.drag("slot1", "lvup"));
            Assert.Equal(2, PlayerPrefs.GetInt("id_0_skill1"));
        }

        [Fact]
        public void runestonesEquipWhileSlotsAreFreeAndSlotsCostFiveHundredEach()
        {
            Example.Host h = Game.inMap(0, 0, () =>
            {
                PlayerPrefs.SetInt("id_0_point", 1100);
                for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("id_0_equip" + i, 1);
            });
            h.key("I");
            h.wait(40);
            h.press("stone2");
            Assert.Equal(40, vo.maxHp);
            Assert.Equal(2, PlayerPrefs.GetInt("id_0_equip1"));
            h.press("stone1");
            h.press("stone3");
            Assert.Equal(1, PlayerPrefs.GetInt("id_0_equip2"));
            Assert.Contains("2 / 2", h.show());
            h.press("stone2");
            Assert.Equal(30, vo.maxHp);
            h.press("slotBuy");
            Assert.Equal(3, PlayerPrefs.GetInt("id_0_equipNum"));
            Assert.Equal(100, PlayerPrefs.GetInt("id_0_point"));
            h.press("slotBuy");
            Assert.Equal(3, vo.equipNum);
        }

        [Fact]
        public void thePauseMenuSavesTheSoundAndLeavesForTheTitleOnlyAfterOk()
        {
            Example.Host h = Game.inMap();
            h.key("Escape");
            h.wait(40);
            h.press("soundOff");
            Assert.Equal(2, PlayerPrefs.GetInt("isSound"));
            Assert.Equal(0f, AudioListener.volume);
            h.press("pauseMain");
            Assert.Contains("panel okPanel(Clone): Leave the game?", h.show());
            h.press("okCancel");
            Assert.Equal("map0", Engine.sceneName);
            h.press("pauseMain");
            h.press("okBtn");
            h.wait(60);
            Assert.Equal("start", Engine.sceneName);
        }
    }
}
