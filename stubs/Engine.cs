// Stand-in for Unity: the scene objects and the frame loop that the host (example/) drives.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<int, Action> Scenes = new();
        public static List<GameObject> Objects = new();
        public static int Scene;
        public static float Time;
        internal static int? Next;
        static int frame;
        static List<(int Frame, float Due, MonoBehaviour By, IEnumerator Routine)> routines = new();

        public static void Open(int scene)
        {
            Objects.Clear();
            routines.Clear();
            Application.Quitted = false;
            Build(scene);
        }

        static void Build(int scene)
        {
            Scene = scene;
            Next = null;
            Scenes[scene]();
        }

        internal static void Step(MonoBehaviour by, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((frame, Time + (routine.Current is WaitForSeconds wait ? wait.Seconds : 0), by, routine));
        }

        public static void Frame()
        {
            frame++;
            Time += 0.02f;
            Input.Next();
            foreach (var behaviour in Behaviours().Where(b => !b.Started))
            {
                behaviour.Started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in Behaviours())
                behaviour.Call("Update");
            var due = routines.Where(r => r.Frame < frame && r.Due <= Time).ToList();
            routines.RemoveAll(due.Contains);
            foreach (var r in due)
                Step(r.By, r.Routine);
            if (Next is int scene)
            {
                Objects.RemoveAll(o => !o.Kept);
                routines.RemoveAll(r => !r.By.gameObject.Kept);
                Build(scene);
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Copies only the original's own components, shallowly and without calling Awake; Unity
        /// also clones child objects and calls Awake on active clones.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { activeSelf = original.activeSelf };
            foreach (var component in original.Components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.Components.Add(clone);
            }
            copy.transform.parent = parent;
            return copy;
        }

        /// <summary>
        /// Removes the object from the list at once and leaves its children; Unity destroys the
        /// children too, and only after the current frame's updates.
        /// </summary>
        public static void Destroy(GameObject gameObject) => Engine.Objects.Remove(gameObject);

        public static void DontDestroyOnLoad(GameObject gameObject) => gameObject.Kept = true;
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public Transform transform;
        internal bool Kept;
        internal List<Component> Components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Awake runs here even on an inactive object; Unity waits until the object is first
        /// active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool Started;

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void Invoke(string method, float delay) => StartCoroutine(CallLater(method, delay));

        IEnumerator CallLater(string method, float delay)
        {
            yield return new WaitForSeconds(delay);
            Call(method);
        }
    }

    public class WaitForSeconds
    {
        internal float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }
}
