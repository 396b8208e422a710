// Stand-in for the Unity engine: the player loop. Engine.RunFrame(deltaTime) is the one entry point
// that the example and the tests call to play one frame: Start, Update, Invoke, coroutines, LateUpdate,
// end-of-frame destruction and scene loads. Messages are found by reflection, private or inherited,
// the most-derived one winning; an exception in one is logged and stops only that call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Plays Start, Update, Invoke, coroutine steps and LateUpdate each frame, but never
    /// FixedUpdate, OnGUI or a physics step, all of which Unity's player loop also runs.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int frameCount;

        /// <summary>The thread that runs the frames, Unity's main thread.</summary>
        private static Thread mainThread;

        /// <summary>Every exception that a message or coroutine threw, in order.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static Engine()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // As under Unity: an exception that a thread of the game leaves unhandled is logged and
            // ends that thread only, not the app.
            ExceptionHandling.SetUnhandledExceptionHandler(exception =>
            {
                Debug.LogException(exception);
                return true;
            });
        }

        internal sealed class Invocation
        {
            public string methodName;
            public float time;
            public float repeatRate;
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            mainThread = Thread.CurrentThread;
            // The length is used exactly as given, with no Time.timeScale and no cap, whereas
            // Unity scales deltaTime by timeScale and caps it at Time.maximumDeltaTime.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (!b.started && b.awoken && b.enabledValue && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.started && b.enabledValue && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update", null);
                }
            }
            RunInvocations();
            RunCoroutines();
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.started && b.enabledValue && b.gameObject.activeInHierarchy)
                {
                    Call(b, "LateUpdate", null);
                }
            }
            foreach (Object o in pendingDestroy.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
            SceneManagement.SceneManager.FinishLoad();
        }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to the active behaviours.</summary>
        public static void PauseApplication(bool paused)
        {
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.awoken && b.enabledValue && b.gameObject.activeInHierarchy)
                {
                    Call(b, "OnApplicationPause", paused);
                }
            }
        }

        /// <summary>Destroys every object and clears all engine state: a new game.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            Exceptions.Clear();
            WWW.CancelAll();
            Time.time = 0;
            Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
            Resources.registered.Clear();
            Input.Clear();
            SceneManagement.SceneManager.Clear();
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed)
                {
                    list.AddRange(go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed));
                }
            }
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message by name; a missing receiver is ignored.</summary>
        internal static object Call(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name);
            if (method == null)
            {
                return null;
            }
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1 && value == null && parameters[0].ParameterType.IsValueType)
            {
                value = Activator.CreateInstance(parameters[0].ParameterType);
            }
            try
            {
                object result = method.Invoke(behaviour, parameters.Length == 1 ? new[] { value } : null);
                // Here any parameterless message other than Update that returns IEnumerator
                // becomes a coroutine, LateUpdate included, and a one-argument message such as
                // OnApplicationPause never does; Unity refuses LateUpdate as a coroutine and does
                // run OnApplicationPause as one.
                if (result is IEnumerator routine && (name == "Start" || parameters.Length == 0 && name != "Update"))
                {
                    StartCoroutine(behaviour, routine, null);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
                return null;
            }
        }

        /// <summary>As the engine's calls: off the main thread they throw.</summary>
        internal static void MainThreadOnly(string member)
        {
            // No thread is recorded before the first RunFrame, so nothing throws until then, while
            // Unity checks against its main thread from the start.
            if (mainThread != null && Thread.CurrentThread != mainThread)
            {
                throw new UnityException(member + " can only be called from the main thread.");
            }
        }

        internal static void Log(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (behaviour.awoken)
            {
                return;
            }
            behaviour.awoken = true;
            Call(behaviour, "Awake", null);
            if (behaviour.enabledValue && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable", null);
            }
        }

        /// <summary>The object's subtree became active or inactive in the hierarchy.</summary>
        internal static void ActivationChanged(GameObject root, bool active)
        {
            foreach (Transform t in Subtree(root.transform))
            {
                GameObject go = t.gameObject;
                if (t != root.transform && !go.activeSelfValue)
                {
                    continue;
                }
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (active)
                    {
                        if (!b.awoken)
                        {
                            Awaken(b);
                        }
                        else if (b.enabledValue)
                        {
                            Call(b, "OnEnable", null);
                        }
                    }
                    else
                    {
                        if (b.awoken && b.enabledValue)
                        {
                            Call(b, "OnDisable", null);
                        }
                        coroutines.RemoveAll(c => c.owner == b);
                    }
                }
            }
        }

        private static List<Transform> Subtree(Transform root)
        {
            var list = new List<Transform>();
            var stack = new Stack<Transform>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.gameObject.activeSelfValue || t == root)
                {
                    list.Add(t);
                    for (int i = t.children.Count - 1; i >= 0; i--)
                    {
                        stack.Push(t.children[i]);
                    }
                }
            }
            return list;
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.activeSelfValue = false;
                    ActivationChanged(go, false);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                if (go.transform.parentInternal != null)
                {
                    go.transform.parentInternal.children.Remove(go.transform);
                }
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.enabledValue && b.gameObject.activeInHierarchy)
                {
                    Call(b, "OnDisable", null);
                }
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awoken)
                {
                    Call(b, "OnDestroy", null);
                }
                coroutines.RemoveAll(co => co.owner == b);
            }
            c.destroyed = true;
        }

        private static void RunInvocations()
        {
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                foreach (Invocation i in b.invocations.ToArray())
                {
                    if (Time.time < i.time || b.destroyed || !b.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (i.repeatRate > 0)
                    {
                        i.time += i.repeatRate;
                    }
                    else
                    {
                        b.invocations.Remove(i);
                    }
                    Call(b, i.methodName, null);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var coroutine = new Coroutine { owner = owner, root = routine, methodName = methodName };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c) || c.lastStepFrame == frameCount || !Ready(c))
                {
                    continue;
                }
                Step(c);
            }
        }

        private static bool Ready(Coroutine c)
        {
            object wait = c.waitingFor;
            if (wait is WaitForSeconds)
            {
                return Time.time >= c.resumeTime;
            }
            if (wait is WWW www)
            {
                return www.isDone;
            }
            if (wait is Coroutine other)
            {
                return other.done || !coroutines.Contains(other);
            }
            // Any other yielded value, WaitForEndOfFrame included, only waits for the next frame's
            // coroutine pass; Unity resumes WaitForEndOfFrame at the end of the same frame.
            return true;
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        private static void Step(Coroutine c)
        {
            c.lastStepFrame = frameCount;
            c.waitingFor = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Log(e);
                    Finish(c);
                    return;
                }
                if (!coroutines.Contains(c))
                {
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingFor = current;
                if (current is WaitForSeconds seconds)
                {
                    c.resumeTime = Time.time + seconds.seconds;
                }
                return;
            }
            Finish(c);
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Deep copies of GameObject trees for Object.Instantiate.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(original, null, map, pairs);
            copy.name = original.name + "(Clone)";
            foreach (var pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.SetActive(original.activeSelfValue);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            // The copy's root stays inactive until its tree is built and its fields are set.
            copy.activeSelfValue = parent != null && original.activeSelfValue;
            if (original.transform is RectTransform)
            {
                copy.AddComponentInternal(typeof(RectTransform));
            }
            map[original] = copy;
            map[original.transform] = copy.transform;
            Transform t = copy.transform;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            if (parent != null)
            {
                t.parentInternal = parent;
                parent.children.Add(t);
            }
            foreach (Component c in original.components.Skip(1))
            {
                if (!c.destroyed)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.gameObjectValue = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                    pairs.Add(new KeyValuePair<Component, Component>(c, cc));
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, t, map, pairs);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledValue = b.enabledValue;
            }
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity's serializer, this also copies public readonly fields and
                    // public fields of types Unity does not serialize, such as a Dictionary, and
                    // for a type from this assembly it copies every field except delegates and
                    // [NonSerialized] ones.
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsNotSerialized || !(engineType || serialized))
                    {
                        continue;
                    }
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            // Any other reference, including an instance of a [Serializable] class, is shared by
            // the original and the copy here, while Unity's Instantiate gives the copy its own
            // copy of each serialized class field.
            return value;
        }
    }
}
