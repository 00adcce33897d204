// Stand-in for Unity's Camera, Animator and SpriteRenderer: no rendering, only the values the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Orthographic, with a fixed view of 2 x size wide by 2 x size high (16:9) around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        float halfWidth => orthographicSize * 16f / 9f;

        public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * halfWidth, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
