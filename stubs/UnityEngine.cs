// Stand-in for the Unity engine (UnityEngine): a plain replacement, not Unity. It holds only the
// objects, components and statics that the game's scripts call, behaving as Unity does where the
// code relies on it. The player loop and the scene loader that drive it are in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool dead => destroyed;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => o is not null && !o.dead;
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.dead, bGone = b is null || b.dead;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) Engine.destroyQueue.Add(g);
        }

        public static Object FindObjectOfType(Type type) =>
            Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live, kept;

        /// <summary>A new object is a template until the host hands it to a scene or it is instantiated.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (live && !was && activeInHierarchy) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (live && activeInHierarchy && c is MonoBehaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(true).SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>This object and its descendants, depth first; with activeOnly, inactive branches are left out.</summary>
        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            if (activeOnly && !active) return Enumerable.Empty<GameObject>();
            return new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree(activeOnly)));
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToList()) Engine.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool dead => destroyed || gameObject.destroyed;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour m) m.awoken = m.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the named method after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.target == (object)this && c.method == methodName);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public Transform root => parent is null ? this : parent.root;
        /// <summary>No rotation or scale here: the world position is the sum of the local ones.</summary>
        public Vector3 position => parent is null ? localPosition : parent.position + localPosition;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 InverseTransformDirection(Vector3 direction) => direction;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider { }

    public class MeshFilter : Component { }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName = "";
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The top value is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Resources
    {
        /// <summary>Host side: what the project's Resources folders would hold, by path.</summary>
        public static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        public static Object Load(string path) => registered.TryGetValue(path, out var o) ? o : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null) =>
            Debug.Log("Analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
    }
}
