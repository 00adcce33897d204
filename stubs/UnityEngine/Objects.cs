// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour): plain and
// deterministic, driven frame by frame by Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal virtual bool alive => !destroyed;

        /// <summary>A destroyed object is false and equals null, as in Unity.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.alive;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || !a.alive, bn = ReferenceEquals(b, null) || !b.alive;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && !alive);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// This returns the bare name, whereas Unity's ToString adds the type in brackets.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroyLater(obj);
        }

        /// <summary>Builds a fresh instance of a prefab from Resources.Load, named "name(Clone)".</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject prefab = original as GameObject;
            // Only prefabs that carry a build function can be copied here, whereas Unity's
            // Instantiate clones any object, including scene objects.
            if (prefab == null || prefab.build == null) throw new ArgumentException("Instantiate takes a prefab from Resources.Load");
            GameObject obj = prefab.build();
            obj.name = prefab.name + "(Clone)";
            obj.transform.position = position;
            obj.transform.eulerAngles = rotation.eulerAngles;
            return obj as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> build;
        bool _activeSelf = true;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        /// <summary>A prefab: kept outside the world, instantiated by running build.</summary>
        internal GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            this.build = build;
            components.Add(new Transform { gameObject = this });
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool active => activeInHierarchy;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { _activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) { b.awake = activeInHierarchy; Engine.behaviours.Add(b); }
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t && c.alive) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t && c.alive) list.Add(t);
            return list.ToArray();
        }

        /// <summary>By name, or by a path "A/B" from a root object; active objects only.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject g in Engine.objects)
            {
                if (!g.alive || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (parts.Length == 1 || t.parent == null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool alive => !destroyed && gameObject != null && !gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() where T : class => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awake;
        internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>Calls the named method after the given seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Timer { target = this, method = methodName, time = time });
        }

        /// <summary>Runs to the first yield now, then resumes once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }

    public class Transform : Component
    {
        Vector3 _localPosition, _localEuler, _localScale = new Vector3(1, 1, 1);
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }
        public Vector3 lossyScale => _parent == null ? _localScale : mul(_parent.lossyScale, _localScale);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Set keeps the world position, rotation and scale, as Unity does.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position, e = eulerAngles, s = lossyScale;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = p;
                eulerAngles = e;
                _localScale = _parent == null ? s : div(s, _parent.lossyScale);
            }
        }

        /// <summary>World angles in degrees, each kept in 0..360.</summary>
        public Vector3 eulerAngles
        {
            // Parent and local angles are added axis by axis, which agrees with Unity's combined
            // rotation only for turns about a single axis.
            get => _parent == null ? _localEuler : norm(_parent.eulerAngles + _localEuler);
            set => _localEuler = norm(_parent == null ? value : value - _parent.eulerAngles);
        }

        /// <summary>Faces left in the world: a y-rotation of 180 mirrors x.</summary>
        internal bool mirrored => Math.Abs(eulerAngles.y - 180f) < 90f;

        public Vector3 position
        {
            get
            {
                if (_parent == null) return _localPosition;
                Vector3 v = mul(_localPosition, _parent.lossyScale);
                // Of the parent's rotation, only a y-turn near 180 affects the offset, by flipping
                // x; Unity turns the offset by the parent's full rotation.
                if (_parent.mirrored) v.x = -v.x;
                return _parent.position + v;
            }
            set
            {
                if (_parent == null) { _localPosition = value; return; }
                Vector3 v = value - _parent.position;
                if (_parent.mirrored) v.x = -v.x;
                _localPosition = div(v, _parent.lossyScale);
            }
        }

        /// <summary>Moves in the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            if (mirrored) translation.x = -translation.x;
            position = position + translation;
        }

        public void Rotate(Vector3 eulers)
        {
            // Adding the angles matches Unity's Rotate in self space only for turns about one
            // axis.
            _localEuler = norm(_localEuler + eulers);
        }

        static Vector3 mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        static float norm(float f)
        {
            f %= 360f;
            if (f < 0) f += 360f;
            return f > 359.999f || f < 0.001f ? 0f : f;
        }
        static Vector3 norm(Vector3 v) => new Vector3(norm(v.x), norm(v.y), norm(v.z));
    }
}
