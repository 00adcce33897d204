using System;
using System.IO;
using System.Reflection;
using Assets.scripts.ievent;
using Assets.scripts.model;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh game process: new singletons, an empty world, its own prefs file, the repo root as working folder.</summary>
    static class Game
    {
        static string lastFile;

        static Game() => AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(lastFile ?? "");

        /// <summary>Each start gives up the last one's prefs file; the run's last goes when the run ends.</summary>
        public static string fresh()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "ly.xml"))) dir = Path.GetDirectoryName(dir);
            Directory.SetCurrentDirectory(dir);
            foreach (Type t in new[] { typeof(GamePorxy), typeof(Dispatcher), typeof(CreatUI) })
                t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            string file = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
            Engine.Reset(file);
            if (lastFile != null) File.Delete(lastFile);
            return lastFile = file;
        }

        /// <summary>Starts the program at a scene; before runs first, to put saved prefs in place.</summary>
        public static Host start(string scene = "Loading", Action before = null)
        {
            string file = fresh();
            before?.Invoke();
            return new Host(file, scene, TextWriter.Null);
        }

        /// <summary>Continues slot 1, saved at the given map and spawn, and waits until the map's overlay has faded.</summary>
        public static Host inMap(int map = 0, int pos = 0, Action before = null)
        {
            Host h = title(() =>
            {
                PlayerPrefs.SetString("id_0_datetime", "then");
                PlayerPrefs.SetInt("id_0_mapId", map);
                PlayerPrefs.SetInt("id_0_posId", pos);
                before?.Invoke();
            });
            h.press("startBtn");
            h.wait(40);
            h.press("slot1/start");
            h.wait(150);
            return h;
        }

        public static GameObject hero => GamePorxy.getInstance().myHero;

        /// <summary>Holds the move key towards x until the hero is within half a unit of it, as a player would.</summary>
        public static void walkTo(this Host h, float x)
        {
            string key = hero.transform.position.x < x ? "D" : "A";
            h.keyDown(key);
            for (int i = 0; i < 1200 && Math.Abs(hero.transform.position.x - x) > 0.5f; i++) h.wait(1);
            h.keyUp(key);
            h.wait(3);
        }

        /// <summary>Boots to the title and waits until its overlay has faded and the buttons answer.</summary>
        public static Host title(Action before = null)
        {
            Host h = start("Loading", before);
            h.wait(90);
            return h;
        }
    }
}
