/*
 * Checks the boot sequence into the title scene and its panels: saved language, key bindings and
 * sound, the wait before buttons respond, language switching, key rebinding and the exit flag.
 * Each test starts its own game through Game.start or Game.title.
 */
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TitleTests
    {
        [Fact]
        public void bootReachesTitleWithSavedLanguageAndBindings()
        {
            Example.Host h = Game.title(() => { PlayerPrefs.SetInt("languageId", 2); PlayerPrefs.SetString("key_jump", "K"); PlayerPrefs.SetInt("isSound", 2); });
            Assert.Equal("start", Engine.sceneName);
            Assert.Contains("panel startPanel(Clone): 主菜单 | 开始", h.show());
            Assert.Equal("K", GamePorxy.getInstance().heroVO.key_jump);
            Assert.Equal("A", GamePorxy.getInstance().heroVO.key_moveL);
            Assert.Equal(0f, AudioListener.volume);
            Assert.NotEmpty(GamePorxy.getInstance().skillPriceDic);
        }

        [Fact]
        public void titleButtonsWaitForTheFadeThenOpenPanelsAndExitQuits()
        {
            Example.Host h = Game.start();
            h.wait(42);
            Assert.Equal("start", Engine.sceneName);
            h.press("laBtn");
            h.wait(40);
            Assert.DoesNotContain("laPanel", h.show());
            h.wait(30);
            h.press("laBtn");
            h.wait(40);
            Assert.Contains("panel laPanel(Clone): English | 中文 | OK | Back", h.show());
            Assert.DoesNotContain("startPanel", h.show());
            h.press("laBack");
            h.wait(40);
            h.press("ctrBtn");
            h.wait(40);
            Assert.Contains("panel ctrPanel(Clone): A | D", h.show());
            h.press("ctrBack");
            h.wait(40);
            h.press("startBtn");
            h.wait(40);
            Assert.Contains("panel savePanel(Clone): New | Empty", h.show());
            Assert.False(Engine.quit);
            Game.title().press("exitBtn");
            Assert.True(Engine.quit);
        }

        [Fact]
        public void choosingLanguageTwoReloadsInItAndKeepsIt()
        {
            Example.Host h = Game.title();
            h.press("laBtn");
            h.wait(40);
            h.press("la2");
            h.press("laOk");
            h.wait(100);
            Assert.Equal("start", Engine.sceneName);
            Assert.Contains("主菜单 | 开始 | 按键 | 语言 | 退出", h.show());
            Assert.Equal(2, PlayerPrefs.GetInt("languageId"));
        }

        [Fact]
        public void rebindingAKeyStoresItAndClearsTheDuplicate()
        {
            Example.Host h = Game.title();
            h.press("ctrBtn");
            h.wait(40);
            h.press("key1");
            Assert.Contains("panel ctrPanel(Clone): Press a key | D", h.show());
            h.wait(10);
            h.key("D");
            Assert.Contains("panel ctrPanel(Clone): D | -- |", h.show());
            Assert.Equal("D", PlayerPrefs.GetString("key_moveL"));
            Assert.Equal("--", PlayerPrefs.GetString("key_moveR"));
            h.press("ctrReset");
            Assert.Equal("D", GamePorxy.getInstance().heroVO.key_moveR);
        }
    }
}
