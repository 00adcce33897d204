/*
 * Tests the world objects of maps 24 and 25 and the demo scene: hazards and debuffs, falling
 * rocks, poison, thin ice, a snowball and a saw, moving floors and a cart that changes maps,
 * self-moving decor, effects that remove themselves, and the demo's store button. Most checks move
 * the hero with place, wait a set number of ticks, then look up named objects.
 */
using System.IO;
using System.Linq;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WorldTests
    {
        /// <summary>
        /// The hero's ActionMediator, looked up anew each time because each test may start a new
        /// game.
        /// </summary>
        static ActionMediator heroAction => Game.hero.GetComponent<ActionMediator>();

        /// <summary>
        /// Moves the hero directly and gives the game 2 ticks to react to the new position before
        /// the test checks anything.
        /// </summary>
        static void place(Example.Host h, float x, float y = 6.17f)
        {
            Game.hero.transform.position = new Vector3(x, y, 0);
            h.wait(2);
        }

        [Fact]
        public void hazardsHurtTheHero()
        {
            Example.Host h = Game.inMap(24);
            h.key("D", 90);
            Assert.True(heroAction.isDead);

            h = Game.inMap(24);
            place(h, 19.5f);
            h.keyDown("D");
            h.wait(60);
            h.keyUp("D");
            Assert.True(heroAction.hp < 30);
            Assert.Contains(Engine.Objects, g => g.name == "debuf_fire(Clone)");
            h.wait(20);
            Assert.True(Game.hero.transform.position.x < 20.5f);

            h = Game.inMap(24);
            place(h, 27);
            float rockY = GameObject.Find("shishun").transform.position.y;
            h.wait(20);
            Assert.True(GameObject.Find("shishun").transform.position.y < rockY - 0.5f);
            h.wait(60);
            Assert.Null(GameObject.Find("shishun"));
        }

        [Fact]
        public void poisonRipensInTheBarrelAndLingersInTheFog()
        {
            Example.Host h = Game.inMap(24);
            place(h, 38);
            h.wait(150);
            Assert.Null(GameObject.Find("dutong"));
            Assert.Contains(Engine.Objects, g => g.name == "mSkill_10");
            place(h, 45);
            Assert.Equal(25, heroAction.hp);
            place(h, 51.5f);
            Assert.True(heroAction.debufMediator.is_debuf_du);
        }

        [Fact]
        public void thinIceBreaksUnderTheHero()
        {
            Example.Host h = Game.inMap(24);
            place(h, 62, 6.3f);
            h.wait(30);
            Assert.True(GameObject.Find("floor_ice").GetComponent<SpriteRenderer>().color.a < 1);
            h.wait(60);
            Assert.Null(GameObject.Find("floor_ice"));
            h.wait(30);
            Assert.True(Game.hero.transform.position.y < 5);
        }

        [Fact]
        public void theSnowballAndTheSawComeAtTheHero()
        {
            Example.Host h = Game.inMap(24);
            place(h, 90);
            Transform ball = GameObject.Find("xueqiu").transform;
            float x = ball.position.x;
            h.wait(3);
            float speed = -ball.GetComponent<Rigidbody2D>().velocity.x;
            Assert.True(ball.position.x < x && speed > 0);
            h.wait(3);
            Assert.True(-ball.GetComponent<Rigidbody2D>().velocity.x < speed, "pushed on to " + ball.GetComponent<Rigidbody2D>().velocity.x);
            h.wait(90);
            Assert.True(ball.position.x - Game.hero.transform.position.x < 2, "ball at " + ball.position);
            place(h, 170);
            h.wait(200);
            Transform saw = GameObject.Find("dianju").transform;
            Assert.True(saw.position.y > 6.5f && saw.position.x < 190, "saw at " + saw.position);
            Assert.NotEqual(0f, saw.eulerAngles.z);
        }

        [Fact]
        public void theMovingFloorCarriesTheHeroAndTheCartTakesHimOnToTheNextMap()
        {
            Example.Host h = Game.inMap(25);
            Transform lift = GameObject.Find("floor_move").transform;
            place(h, lift.position.x, 5.5f);
            h.wait(10);
            Assert.Equal(lift, Game.hero.transform.parent);
            float x = Game.hero.transform.position.x;
            h.wait(30);
            Assert.True(Game.hero.transform.position.x > x + 1);
            place(h, 80, 5);
            h.wait(10);
            Assert.Equal("map25", Game.hero.transform.parent.name);

            Transform cart = GameObject.Find("floor_cart").transform;
            place(h, cart.position.x, 7);
            h.wait(30);
            Assert.Equal(cart, Game.hero.transform.parent);
            Assert.False(Game.hero.GetComponent<Assets.scripts.control.HeroControl>().isCtr);
            Assert.Null(GameObject.Find("floor_qiang"));
            h.key("A", 60);
            h.wait(400);
            Assert.Equal("map26", Engine.sceneName);
            x = Game.hero.transform.position.x;
            h.key("D", 30);
            Assert.True(Game.hero.transform.position.x > x + 0.5f, "hero at " + Game.hero.transform.position);
        }

        [Fact]
        public void moversMoveAndEffectsClearThemselvesAway()
        {
            Example.Host h = Game.inMap(25);
            Transform turn = GameObject.Find("turn").transform, cloud = GameObject.Find("cloud").transform, bob = GameObject.Find("bob").transform;
            float spin = turn.eulerAngles.z, x = cloud.position.x, y = bob.position.y;
            h.wait(1);
            Assert.NotEqual(spin, turn.eulerAngles.z);
            Assert.NotEqual(x, cloud.position.x);
            Assert.NotEqual(y, bob.position.y);
            y = bob.position.y;
            h.wait(100);
            Assert.Equal(y, bob.position.y, 3);
            foreach (string path in new[] { "eff/hit", "eff/boss_remove", "sounds/hitSound" })
                CreatUI.getInstance().creatObj(path, Game.hero.transform.parent);
            h.wait(10);
            Assert.True(GameObject.Find("boss_remove(Clone)").GetComponent<SpriteRenderer>().color.a == 1);
            h.wait(25);
            Assert.True(GameObject.Find("boss_remove(Clone)").GetComponent<SpriteRenderer>().color.a < 1);
            h.wait(40);
            Assert.DoesNotContain(Engine.Objects, g => g.name.EndsWith("(Clone)") && (g.name.StartsWith("hit") || g.name.StartsWith("boss_remove") || g.name.StartsWith("hitSound")));
        }

        [Fact]
        public void theDemoScreenErasesSavesAndItsButtonOpensTheStorePageAndQuits()
        {
            string log = Path.GetTempFileName();
            System.Environment.SetEnvironmentVariable("BROWSER", Path.GetFullPath("stubs/browser/browser"));
            System.Environment.SetEnvironmentVariable("BROWSER_LOG", log);
            Example.Host h = Game.start("demo", () => PlayerPrefs.SetString("id_0_datetime", "then"));
            h.wait(2);
            Assert.Equal("", PlayerPrefs.GetString("id_0_datetime"));
            h.press("buyBtn");
            Assert.True(Engine.quit);
            for (int i = 0; i < 100 && File.ReadAllText(log).Length == 0; i++) System.Threading.Thread.Sleep(50);
            Assert.StartsWith("https://", File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
