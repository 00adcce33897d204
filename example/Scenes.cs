using Assets.scripts.control;
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>The plainest stand-in for each scene of the game that lets its scripts run.</summary>
    static class Scenes
    {
        public static void register()
        {
            Engine.RegisterScene("Loading", () =>
            {
                Transform cam = uiRoot("");
                obj("Loading").add<Loading>().loadingTXT = label("loadingTXT", cam, "...");
            });
            Engine.RegisterScene("start", () =>
            {
                uiRoot();
                obj("start").add<StartSceneMediator>();
            });
            Engine.RegisterScene("startCG", () =>
            {
                Transform cam = uiRoot();
                GameObject txtPanel = obj("txtPanel", cam);
                txtPanel.add<UIPanel>();
                StartCGSceneMediator m = obj("startCG").add<StartCGSceneMediator>();
                m.txtPanel = txtPanel;
                m.txt = label("txt", txtPanel.transform);
                m.camera = obj("Main Camera");
                m.camera.add<Camera>();
            });
            Engine.RegisterScene("demo", () =>
            {
                Transform cam = uiRoot("");
                obj("demo").add<Assets.scripts.unitl.Demo>().btn = button("buyBtn", cam, "", 0, -200);
            });
            for (int i = 0; i <= 80; i++)
            {
                int id = i;
                Engine.RegisterScene("map" + id, () => map(id));
            }
        }

        /// <summary>
        /// A map: its SceneMediator on a root at the origin, under which the hero is made, the "Main Camera" under
        /// that root, and a floor under each spawn point.
        /// </summary>
        static void map(int id)
        {
            uiRoot();
            GameObject root = obj("map" + id);
            SceneMediator m = root.add<SceneMediator>();
            GameObject cam = obj("Main Camera", root.transform);
            cam.add<Camera>().orthographicSize = 8;
            CameraControl c = cam.add<CameraControl>();
            c.left = -1000; c.right = 11000; c.down = -1000; c.up = 1000;
            foreach (var spawn in GamePorxy.getInstance().mapPosDic[id])
            {
                GameObject point = obj("spawn" + spawn.Key, root.transform, spawn.Value.x, spawn.Value.y);
                floor("floor_" + spawn.Key, point.transform, 10, -1.5f, 40, 1);
            }
            Maps.fill(id, m, root.transform);
        }

        public static GameObject floor(string name, Transform parent, float x, float y, float width, float height)
        {
            GameObject g = obj(name, parent, x, y);
            g.add<BoxCollider2D>().size = new Vector2(width, height);
            return g;
        }

        /// <summary>
        /// "UI Root" with its "Camera" and the black overlay, made before the scene's own script. The overlay of Loading,
        /// and of the demo screen, which may be started directly, carries no text key, as the texts may not be read yet.
        /// </summary>
        public static Transform uiRoot(string loseText = "@lose@")
        {
            GameObject root = obj("UI Root");
            GameObject cam = obj("Camera", root.transform);
            cam.add<UICamera>();
            cam.add<Camera>().orthographicSize = 540;
            HeiUIMediator hei = panel<HeiUIMediator>("hei", out GameObject heiObj);
            heiObj.transform.parent = cam.transform;
            hei.lose = label("lose", heiObj.transform, loseText);
            return cam.transform;
        }
    }
}
