// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.SceneManagement): objects,
// components, coroutines, scenes and the player loop that calls the scripts' messages. No
// rendering and no collision geometry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>
        /// A new object belongs to the scene being built.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Here AddComponent only constructs and attaches the component; Unity runs Awake and
            // OnEnable at once when a script is added to an active object, while this stub waits
            // for LoadScene or SetActive.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Runs Awake (the first time) and OnEnable, or OnDisable, on the scripts below that change
        /// state, once the scene has loaded.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (Engine.Loaded && wasActive != activeInHierarchy)
            {
                Engine.SetTreeEnabled(this, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    /// <summary>
    /// Positions add up along the parents; rotation and scale do not carry to children.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(Vector3 eulers)
        {
            Vector3 e = localEulerAngles + eulers;
            // Adds the angles axis by axis and wraps each into 0 to 360; Unity's Rotate composes
            // the rotation in local space, which differs from plain addition once more than one
            // axis turns.
            localEulerAngles = new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// In this stub it resumes a frame later, like yield null; in Unity it resumes at the end of
    /// the same frame.
    /// </summary>
    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine. yield null and WaitForEndOfFrame wait a frame, WaitForSeconds a time,
    /// a Coroutine until it ends.
    /// </summary>
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal bool done;
        private object waitingFor;
        private float resumeTime;
        private int lastFrame = -1;

        internal void Step()
        {
            if (done || lastFrame == Engine.FrameCount)
            {
                return;
            }
            if (waitingFor is WaitForSeconds && Time.time < resumeTime - 0.0001f)
            {
                return;
            }
            if (waitingFor is Coroutine inner && !inner.done)
            {
                return;
            }
            lastFrame = Engine.FrameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            waitingFor = routine.Current;
            if (waitingFor is WaitForSeconds wait)
            {
                resumeTime = Time.time + wait.seconds;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnableDone;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>
        /// The argument is passed where the method takes one; an argument for a method that takes
        /// none is refused with an error, and nothing starts.
        /// </summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Engine.Method(GetType(), methodName);
            if (value != null && method.GetParameters().Length == 0)
            {
                Debug.Log("error: coroutine " + methodName + " takes no argument, but was started with one");
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.Coroutines.Where(c => c.owner == this && c.methodName == methodName))
            {
                c.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add(new Engine.PendingInvoke { owner = this, methodName = methodName, time = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Invokes.RemoveAll(i => i.owner == this && i.methodName == methodName);
        }
    }

    /// <summary>
    /// The player loop: scene loading, the scripts' messages by name, coroutines, Invoke and the
    /// rigidbody step.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> Objects = new List<GameObject>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        internal static List<PendingInvoke> Invokes = new List<PendingInvoke>();
        internal static bool Loaded;
        public static int FrameCount;

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Calls the message on the script if it has it, as Unity does, private ones too.
        /// </summary>
        public static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = Method(target.GetType(), message);
            if (method != null && !target.destroyed)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }

        public static void SendToObject(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, args);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void SetTreeEnabled(GameObject obj, bool enable)
        {
            foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (enable)
                {
                    Enable(script);
                }
                else if (script.onEnableDone)
                {
                    script.onEnableDone = false;
                    Send(script, "OnDisable");
                    StopAll(script);
                }
            }
            foreach (Transform child in obj.transform.children.Where(c => c.gameObject.activeSelf).ToList())
            {
                SetTreeEnabled(child.gameObject, enable);
            }
        }

        private static void Enable(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (!script.onEnableDone && script.gameObject.activeInHierarchy)
            {
                script.onEnableDone = true;
                Send(script, "OnEnable");
            }
        }

        private static void StopAll(MonoBehaviour script)
        {
            foreach (Coroutine c in Coroutines.Where(c => c.owner == script))
            {
                c.done = true;
            }
        }

        private static List<MonoBehaviour> ActiveScripts()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void SendToActive(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (script.onEnableDone && script.gameObject.activeInHierarchy)
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>
        /// Destroys the old scene's objects after OnDisable, builds the new one whole, then runs
        /// Awake and OnEnable on each active script in scene order.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (MonoBehaviour script in ActiveScripts().Where(s => s.onEnableDone))
            {
                script.onEnableDone = false;
                // Only OnDisable is sent before the old objects are marked destroyed; Unity also
                // sends OnDestroy when a scene unloads, and this stub never does.
                Send(script, "OnDisable");
            }
            foreach (GameObject obj in Objects)
            {
                obj.destroyed = true;
                obj.components.ForEach(c => c.destroyed = true);
            }
            Objects = new List<GameObject>();
            Coroutines.Clear();
            Invokes.Clear();
            Loaded = false;
            SceneManagement.SceneManager.Scenes[sceneName]();
            Loaded = true;
            SceneManagement.SceneManager.current = sceneName;
            Console.WriteLine("scene: " + sceneName);
            foreach (GameObject obj in Objects.ToList())
            {
                if (obj.activeInHierarchy)
                {
                    obj.components.OfType<MonoBehaviour>().ToList().ForEach(Enable);
                }
            }
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate and the rigidbody step, Update, Invoke,
        /// coroutines, LateUpdate, then a pending scene load.
        /// </summary>
        public static void Frame()
        {
            FrameCount++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in ActiveScripts())
            {
                if (!script.started && script.onEnableDone && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            List<MonoBehaviour> scripts = ActiveScripts();
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // per frame depending on the fixed timestep.
            SendToActive(scripts, "FixedUpdate");
            foreach (Rigidbody body in Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
            {
                body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            SendToActive(scripts, "Update");
            foreach (PendingInvoke due in Invokes.Where(i => i.time <= Time.time + 0.0001f).ToList())
            {
                Invokes.Remove(due);
                Send(due.owner, due.methodName);
            }
            foreach (Coroutine coroutine in Coroutines.ToList())
            {
                coroutine.Step();
            }
            Coroutines.RemoveAll(c => c.done);
            SendToActive(scripts, "LateUpdate");
            Input.Clear();
            string next = SceneManagement.SceneManager.pending;
            if (next != null)
            {
                SceneManagement.SceneManager.pending = null;
                LoadScene(next);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scenes by name, each built from code by the host.
        /// </summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string current;
        internal static string pending;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
