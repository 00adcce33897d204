/*
 * Builds by hand each prefab the game loads by path, and registers every builder with Engine under
 * that path. Each builder makes a root with its mediator, creates the child widgets under it, and
 * stores them in the mediator's fields for its code to use. Widgets are placed by x and y, with
 * columns stepping downward from y 300.
 */
using System.Xml;
using Assets.scripts.mediators;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>Every prefab the game loads, with its scripts and the values a designer would set.</summary>
    static partial class Prefabs
    {
        /// <summary>
        /// Must run before a scene loads any of these paths, since an unregistered path gives only
        /// a blank object with no mediator.
        /// </summary>
        public static void register()
        {
            Engine.RegisterPrefab("ui/startPanel", startPanel);
            Engine.RegisterPrefab("ui/laPanel", laPanel);
            Engine.RegisterPrefab("ui/ctrPanel", ctrPanel);
            Engine.RegisterPrefab("ui/savePanel", savePanel);
            Engine.RegisterPrefab("ui/okPanel", okPanel);
            Engine.RegisterPrefab("hero/myHeroW", hero);
            registerMapPanels();
            registerCombat();
            registerBosses();
            // The foreach variable is new on each pass, so each builder keeps its own name:
            // text/cjBjSubHp makes an object named cjBjSubHp.
            foreach (string name in new[] { "subHp", "bjSubHp", "cjSubHp", "cjBjSubHp" })
                Engine.RegisterPrefab("text/" + name, () => subHp(name));
        }

        static GameObject startPanel()
        {
            // Filling the fields after panel returns is in time, because Engine sends Start only
            // from its frame loop, after this builder is done.
            StartUIMediator m = panel<StartUIMediator>("startPanel", out GameObject root);
            label("title", root.transform, "@title@", 0, 300);
            m.startBtn = button("startBtn", root.transform, "@ui_start@", 0, 100);
            m.ctrBtn = button("ctrBtn", root.transform, "@ui_ctr@", 0, 0);
            m.laBtn = button("laBtn", root.transform, "@ui_la@", 0, -100);
            m.exitBtn = button("exitBtn", root.transform, "@ui_exit@", 0, -200);
            return root;
        }

        /// <summary>labelNum is the number of languages in ly.xml; labels 27 and 28 are OK and Back.</summary>
        static GameObject laPanel()
        {
            LaUIMediator m = panel<LaUIMediator>("laPanel", out GameObject root);
            XmlDocument doc = new XmlDocument();
            doc.Load("ly.xml");
            // Counts the language elements anywhere under the root of ly.xml, read from the
            // working folder; without that file Load throws and no panel is built.
            m.labelNum = doc.DocumentElement.GetElementsByTagName("language").Count;
            // Always 29 labels, however many languages there are: la1 to la27 have no text, and
            // each sits 20 below the last, so index 28 lands at 300 - 28 * 20 = -260.
            m.labelArr = many(29, i => label(i == 27 ? "laOk" : i == 28 ? "laBack" : "la" + (i + 1), root.transform,
                i == 27 ? "@ui_ok@" : i == 28 ? "@ui_back@" : "", 0, 300 - i * 20));
            return root;
        }

        static GameObject ctrPanel()
        {
            CtrUIMediator m = panel<CtrUIMediator>("ctrPanel", out GameObject root);
            // Sixteen labels 35 apart run from y 300 down to 300 - 15 * 35 = -225, clear of the
            // two buttons at -300.
            m.keyLabel = many(16, i => label("key" + (i + 1), root.transform, "", 0, 300 - i * 35));
            m.hySetBtn = button("ctrReset", root.transform, "@ui_reset@", -200, -300);
            m.exitBtn = button("ctrBack", root.transform, "@ui_back@", 200, -300);
            return root;
        }

        static GameObject savePanel()
        {
            SaveUIMediator m = panel<SaveUIMediator>("savePanel", out GameObject root);
            // Four slots at y 300, 100, -100 and -300; each widget below is made once per slot
            // under the same name, and index i of every array belongs to slot i.
            GameObject[] slots = many(4, i => obj("slot" + (i + 1), root.transform, 0, 300 - i * 200));
            m.newBtnArr = many(4, i => sprite("new", slots[i].transform));
            m.startBtnArr = many(4, i => sprite("start", slots[i].transform));
            m.deleteBtnArr = many(4, i => sprite("delete", slots[i].transform));
            m.newBtnLabelArr = many(4, i => label("newLabel", slots[i].transform, "@ui_new@"));
            m.startBtnLabelArr = many(4, i => label("startLabel", slots[i].transform, "@ui_start@"));
            m.deleteBtnLabelArr = many(4, i => label("deleteLabel", slots[i].transform, "@ui_delete@"));
            m.paceLabelArr = many(4, i => label("place", slots[i].transform));
            m.chaosLabelArr = many(4, i => label("points", slots[i].transform));
            m.noSaveLabelArr = many(4, i => label("noSave", slots[i].transform, "@ui_noSave@"));
            m.chaosPicArr = many(4, i => sprite("chaosPic", slots[i].transform));
            return root;
        }

        /// <summary>A damage number: a panel that SubHp raises and fades, with its label.</summary>
        static GameObject subHp(string name)
        {
            GameObject root = obj(name);
            root.add<UIPanel>();
            // The label is made under the root and handed to SubHp as its text.
            root.add<SubHp>().text = label("num", root.transform);
            return root;
        }

        static GameObject okPanel()
        {
            OKUIMediator m = panel<OKUIMediator>("okPanel", out GameObject root);
            m.msgTxt = label("okMsg", root.transform);
            m.okBtn = button("okBtn", root.transform, "@ui_ok@", -100, -100);
            m.exitBtn = button("okCancel", root.transform, "@ui_cancel@", 100, -100);
            return root;
        }
    }
}
