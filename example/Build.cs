using System.Collections.Generic;
using Assets.scripts.mediators;
using UnityEngine;

namespace Example
{
    /// <summary>Small helpers that make objects the way a designer lays them out in the editor.</summary>
    static class Build
    {
        public static GameObject obj(string name, Transform parent = null, float x = 0, float y = 0)
        {
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = new Vector3(x, y, 0);
            return g;
        }

        public static T add<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();

        public static GameObject label(string name, Transform parent, string text = "", float x = 0, float y = 0)
        {
            GameObject g = obj(name, parent, x, y);
            g.add<UILabel>().text = text;
            return g;
        }

        public static GameObject sprite(string name, Transform parent, string spriteName = "", float x = 0, float y = 0)
        {
            GameObject g = obj(name, parent, x, y);
            g.add<UISprite>().spriteName = spriteName;
            return g;
        }

        /// <summary>A button that shows a caption: a sprite with a label on the same object.</summary>
        public static GameObject button(string name, Transform parent, string text, float x = 0, float y = 0)
        {
            GameObject g = sprite(name, parent, name, x, y);
            g.add<UILabel>().text = text;
            return g;
        }

        /// <summary>A UI panel's root: a UIPanel and its script, running on real time.</summary>
        public static T panel<T>(string name, out GameObject root) where T : GameBaseMediator, new()
        {
            root = obj(name);
            root.add<UIPanel>();
            T m = root.add<T>();
            m.isUI = true;
            return m;
        }

        public static GameObject[] many(int count, System.Func<int, GameObject> make)
        {
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < count; i++) list.Add(make(i));
            return list.ToArray();
        }
    }
}
