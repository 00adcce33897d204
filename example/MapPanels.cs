/*
 * Registers the load paths of a map's UI panels, each with a builder method. Every builder makes a
 * root through Build.panel, adds child widgets at local UI positions, and stores them in its
 * mediator's fields. Visibility rests on nested UIPanels: a widget under a panel whose alpha is 0
 * counts as hidden to Host's onScreen and labels. Several load paths differ from the root names
 * they build, such as "ui/equiplPanel" and "ui/ItemPanel".
 */
using Assets.scripts.mediators;
using Assets.scripts.unitl;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>The panels of a map: the HUD and menus the hero makes, and the map's own talk, prompt and travel panels.</summary>
    static partial class Prefabs
    {
        static void registerMapPanels()
        {
            Engine.RegisterPrefab("ui/mainPanel", mainPanel);
            Engine.RegisterPrefab("ui/skillPanel", skillPanel);
            Engine.RegisterPrefab("ui/equiplPanel", equipPanel);
            Engine.RegisterPrefab("ui/exitPanel", exitPanel);
            // The three talk panels share one builder. Only talkPanel passes true and so gets a
            // speaker label.
            Engine.RegisterPrefab("ui/tsPanel", () => talk("tsPanel", false));
            Engine.RegisterPrefab("ui/talkPanel", () => talk("talkPanel", true));
            Engine.RegisterPrefab("ui/ChangeSceneTalk", () => talk("ChangeSceneTalk", false));
            Engine.RegisterPrefab("ui/tsWord", tsWord);
            Engine.RegisterPrefab("ui/mapPanel", mapPanel);
            Engine.RegisterPrefab("ui/ItemPanel", itemPanel);
        }

        /// <summary>The HUD: HP, MP, charge and boss bars (panels clipped by the script), skills, chaos marks, points, map name.</summary>
        static GameObject mainPanel()
        {
            MainUIMediator m = panel<MainUIMediator>("mainPanel", out GameObject root);
            Transform t = root.transform;
            m.hong = bar("hpBar", t);
            m.hongLabel = label("hp", t);
            m.lan = bar("mpBar", t);
            m.lanLabel = label("mp", t);
            // The charge and boss bars nest one bar inside another. Hiding the outer panel hides
            // both.
            m.lvPanel = bar("chargePanel", t);
            m.lv = bar("chargeBar", m.lvPanel.transform);
            m.huangPanel = bar("bossPanel", t);
            m.huang = bar("bossBar", m.huangPanel.transform);
            // Both start invisible. The boss name label below starts the same way.
            m.lvPanel.GetComponent<UIPanel>().alpha = 0;
            m.huangPanel.GetComponent<UIPanel>().alpha = 0;
            m.bossName = label("bossName", t);
            m.bossName.GetComponent<UILabel>().alpha = 0;
            // Five skill icons sit 100 apart along y -450, at x -200, -100, 0, 100 and 200. The
            // choose marker starts over the first.
            m.skillArr = many(5, i => sprite("skill" + (i + 1), t, "", -200 + i * 100, -450));
            m.choose = sprite("choose", t, "choose", -200, -450);
            m.chaosNumTxt = label("points", t);
            // All three chaos marks are placed at the panel's origin.
            m.chaosArr = many(3, i => sprite("chaos" + (i + 1), t, "chaos"));
            m.mapNameLabel = label("mapName", t);
            return root;
        }

        /// <summary>
        /// One bar is a UIPanel around a single sprite named name + "Fill", which shows the sprite
        /// named after the bar.
        /// </summary>
        static GameObject bar(string name, Transform parent)
        {
            GameObject g = obj(name, parent);
            g.add<UIPanel>();
            sprite(name + "Fill", g.transform, name);
            return g;
        }

        static GameObject skillPanel()
        {
            SkillUIMediator m = panel<SkillUIMediator>("skillPanel", out GameObject root);
            Transform t = root.transform;
            // Six school buttons sit in a row from x -500 to 500 in steps of 200.
            m.xiBtnArr = many(6, i => button("school" + (i + 1), t, "@skill" + (i + 1) + "_1@", -500 + i * 200, 300));
            m.skillPicArr = many(5, i => sprite("level" + (i + 1), t, "", -400 + i * 200, 100));
            // Only the five bottom slots get an InventoryItem; the level pictures above them are
            // plain sprites.
            m.useSkillArr = many(5, i =>
            {
                GameObject g = sprite("slot" + (i + 1), t, "", -400 + i * 200, -200);
                g.add<InventoryItem>();
                return g;
            });
            m.skillNameTxt = label("skillName", t);
            m.skillMsgTxt = label("skillMsg", t);
            m.allTxt = label("points", t);
            m.needTxt = label("price", t);
            m.lvup = sprite("lvup", t);
            m.lvupLabel = label("lvupLabel", t, "@ui_lvup@");
            m.exitBtn = button("skillExit", t, "@ui_back@");
            return root;
        }

        static GameObject equipPanel()
        {
            EquipUIMediator m = panel<EquipUIMediator>("equiplPanel", out GameObject root);
            Transform t = root.transform;
            m.equipBtn = button("stonesTab", t, "@ui_stones@", -300, 400);
            m.sxBtn = button("statsTab", t, "@ui_stats@", 300, 400);
            m.equipPanel = obj("stones", t);
            m.equipPanel.add<UIPanel>();
            m.sxPanel = obj("stats", t);
            m.sxPanel.add<UIPanel>();
            Transform s = m.sxPanel.transform;
            // Every stat label is a child of the stats panel, so it shows or hides with that
            // panel.
            m.at = label("at", s); m.hp = label("hp", s); m.mp = label("mp", s); m.bj = label("bj", s);
            m.xx = label("xx", s); m.bjxx = label("bjxx", s); m.hk = label("hk", s); m.bk = label("bk", s);
            m.dk = label("dk", s); m.lk = label("lk", s);
            m.chaosnum = label("chaosnum", s); m.chaosat = label("chaosat", s); m.chaosbj = label("chaosbj", s);
            // The 24 stones form a grid of 8 columns 150 apart. Column is i % 8 and row is i / 8,
            // so stone 10 (i = 9) lands at x -400, y 50. The three rows fall at y 200, 50 and
            // -100.
            m.equipArr = many(24, i => sprite("stone" + (i + 1), m.equipPanel.transform, "", -550 + i % 8 * 150, 200 - i / 8 * 150));
            // The lvup and lvupLabel fields hold the slot-buying sprite and its caption here.
            m.lvup = sprite("slotBuy", t);
            m.lvupLabel = label("slotBuyLabel", t, "@ui_slotBuy@");
            m.wzName = label("stoneName", t);
            m.wzMsg = label("stoneMsg", t);
            m.equipNum = label("slots", t);
            m.allTxt = label("points", t);
            m.needTxt = label("price", t);
            m.exitBtn = button("equipExit", t, "@ui_back@");
            return root;
        }

        static GameObject exitPanel()
        {
            ExitUIMediator m = panel<ExitUIMediator>("exitPanel", out GameObject root);
            Transform t = root.transform;
            // The pause buttons form a column from y 200 down to -200 in steps of 100.
            m.backBtn = button("pauseBack", t, "@ui_back@", 0, 200);
            m.skillBtn = button("pauseSkills", t, "@ui_skills@", 0, 100);
            m.itemBtn = button("pauseItems", t, "@ui_items@", 0, 0);
            m.mainBtn = button("pauseMain", t, "@ui_main@", 0, -100);
            m.exitBtn = button("pauseQuit", t, "@ui_exit@", 0, -200);
            // The sound caption is kept in no field. It is shown only beside the two toggles.
            label("sound", t, "@ui_sound@", -100, -300);
            m.gouOnTra = button("soundOn", t, "@ui_on@", 0, -300);
            m.gouOffTra = button("soundOff", t, "@ui_off@", 100, -300);
            // The tick starts at x 0, over the "on" button.
            m.gou = sprite("soundTick", t, "gou", 0, -300);
            return root;
        }

        /// <summary>A talk panel: the message, the speaker's name where there is one, and the button that closes it.</summary>
        static GameObject talk(string name, bool named)
        {
            TSUIMediator m = panel<TSUIMediator>(name, out GameObject root);
            m.label = label(name + "Msg", root.transform);
            // Panels built with named false leave nameLabel unset.
            if (named) m.nameLabel = label(name + "Name", root.transform);
            m.btn = button(name + "Btn", root.transform, "@ui_ok@");
            return root;
        }

        static GameObject tsWord()
        {
            TSWordMediator m = panel<TSWordMediator>("tsWord", out GameObject root);
            m.txt = label("tsWordTxt", root.transform);
            return root;
        }

        /// <summary>The travel map: eight places, each a panel with its button and name.</summary>
        static GameObject mapPanel()
        {
            MapUIMediator m = panel<MapUIMediator>("mapPanel", out GameObject root);
            m.panelArr = many(8, i =>
            {
                // Eight place panels sit along y 0, from x -350 to 350 in steps of 100.
                GameObject p = obj("place" + (i + 1), root.transform, -350 + i * 100, 0);
                p.add<UIPanel>();
                return p;
            });
            // Each place holds a child named "go" and one named "goLabel". Since every place
            // shares these names, Host.find needs a path such as "place3/go" to reach a given one.
            m.btnArr = many(8, i => sprite("go", m.panelArr[i].transform));
            m.btnLabelArr = many(8, i => label("goLabel", m.panelArr[i].transform, "@ui_go@"));
            m.exitBtn = button("mapExit", root.transform, "@ui_back@", 0, -400);
            return root;
        }

        static GameObject itemPanel()
        {
            // The item panel is made of a name, an icon and a confirm button.
            ItemUIMediator m = panel<ItemUIMediator>("ItemPanel", out GameObject root);
            m.label = label("itemName", root.transform);
            m.icon = sprite("itemIcon", root.transform);
            m.btn = button("itemBtn", root.transform, "@ui_ok@");
            return root;
        }
    }
}
