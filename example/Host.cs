using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The Unity player's part: registers the scenes and prefabs, starts the first scene, runs frames and turns
    /// typed commands into keys, clicks, hovers and drags.
    /// </summary>
    public class Host
    {
        readonly TextWriter output;

        public Host(string prefsFile, string firstScene = "Loading", TextWriter output = null)
        {
            this.output = output ?? Console.Out;
            Scenes.register();
            Prefabs.register();
            // The project's layer setting: layer 2, the game's untouchable state, does not touch layer 1, the characters'.
            Physics2D.IgnoreLayerCollision(1, 2);
            Engine.Reset(prefsFile);
            Engine.LoadScene(firstScene);
        }

        public void wait(int frames)
        {
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.RunFrame();
        }

        /// <summary>Holds a key for the given frames (Unity's KeyCode name), then lets it go.</summary>
        public void key(string name, int frames = 1)
        {
            keyDown(name);
            wait(frames);
            keyUp(name);
        }

        public void keyDown(string name) => Input.Press(Enum.Parse<KeyCode>(name, true));
        public void keyUp(string name) => Input.Release(Enum.Parse<KeyCode>(name, true));

        /// <summary>The active, visible object on screen whose path ends with name ("save1/new" or "new").</summary>
        public GameObject find(string name)
        {
            return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && (path(g) == name || path(g).EndsWith("/" + name)) && onScreen(g))
                ?? throw new ArgumentException("no object '" + name + "' on screen");
        }

        /// <summary>A click as NGUI's camera sends it: press down, then up.</summary>
        public void press(string name)
        {
            GameObject g = find(name);
            UIEventListener l = g.GetComponent<UIEventListener>();
            if (l?.onPress == null) throw new ArgumentException("'" + name + "' takes no clicks");
            l.onPress(g, true);
            l.onPress(g, false);
            wait(1);
        }

        public void hover(string name, bool on)
        {
            GameObject g = find(name);
            g.GetComponent<UIEventListener>()?.onHover?.Invoke(g, on);
            wait(1);
        }

        public bool drag(string name, string onto)
        {
            UIDragDropItem item = find(name).GetComponent<UIDragDropItem>() ?? throw new ArgumentException("'" + name + "' can't be dragged");
            bool ok = item.Drag(find(onto));
            wait(1);
            return ok;
        }

        public static string path(GameObject g) => g.transform.parent == null ? g.name : path(g.transform.parent.gameObject) + "/" + g.name;

        /// <summary>UI objects count as on screen inside the UI camera's view; widgets also need some alpha.</summary>
        static bool onScreen(GameObject g)
        {
            UIWidget w = g.GetComponent<UIWidget>();
            if (w != null && w.alpha <= 0) return false;
            for (Transform t = g.transform; t != null; t = t.parent)
                if (t.GetComponent<UIPanel>()?.alpha <= 0) return false;
            GameObject cam = GameObject.Find("UI Root/Camera");
            if (cam == null || !path(g).StartsWith("UI Root/")) return true;
            Vector3 d = g.transform.position - cam.transform.position;
            return Math.Abs(d.x) < 960 && Math.Abs(d.y) < 540;
        }

        /// <summary>What a player would see.</summary>
        public string show()
        {
            StringBuilder s = new StringBuilder();
            s.AppendLine("scene " + Engine.sceneName + ", time scale " + Time.timeScale);
            foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<UIPanel>() != null && path(g) == "UI Root/Camera/" + g.name).ToList())
            {
                if (g.GetComponent<UIPanel>().alpha <= 0 || !onScreen(g)) continue;
                List<string> texts = new List<string>();
                labels(g.transform, texts);
                s.AppendLine("panel " + g.name + ": " + string.Join(" | ", texts));
            }
            GameObject hero = GamePorxy.getInstance().myHero;
            if (hero)
            {
                ActionMediator a = hero.GetComponent<ActionMediator>();
                HeroVO vo = GamePorxy.getInstance().heroVO;
                s.AppendLine($"hero at {hero.transform.position}, facing {(hero.transform.eulerAngles.y == 0 ? "right" : "left")}, HP {a.hp}/{vo.maxHp}, MP {vo.mp}/{vo.maxMp}, chaos {a.chaos}/{a.maxChaos}");
            }
            foreach (ActionMediator e in Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<ActionMediator>()).Where(e => e != null && !e.isMy))
                s.AppendLine($"enemy {e.name} at {e.transform.position}, HP {e.hp}");
            return s.ToString();
        }

        /// <summary>The visible labels under t; a panel inside another shows its own when it is visible.</summary>
        static void labels(Transform t, List<string> texts)
        {
            if (!t.gameObject.activeSelf || t.GetComponent<UIPanel>()?.alpha <= 0) return;
            UILabel l = t.GetComponent<UILabel>();
            if (l != null && l.alpha > 0 && l.text != "") texts.Add(l.text);
            for (int i = 0; i < t.childCount; i++) labels(t.GetChild(i), texts);
        }

        /// <summary>One typed command; an unknown command or name is reported.</summary>
        public void command(string line)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            try
            {
                switch (w[0])
                {
                    case "wait": wait(int.Parse(w[1])); return;
                    case "press": press(w[1]); return;
                    case "hover": hover(w[1], w[2] == "on"); return;
                    case "drag": drag(w[1], w[2]); return;
                    case "key": key(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); return;
                    case "show": output.Write(show()); return;
                }
                output.WriteLine("unknown command: " + w[0]);
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                output.WriteLine(e.Message);
            }
        }

        public void run(TextReader input)
        {
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null) command(line);
        }
    }
}
