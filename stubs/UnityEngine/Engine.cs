// Stand-in for the Unity engine's player loop: the scene's objects, the life cycle (Awake,
// OnEnable, Start, Update, OnDisable), frames on a simulated clock, coroutines, InvokeRepeating,
// scene loads at the end of a frame, and the main thread that task continuations come back to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;

        private static List<GameObject> roots = new List<GameObject>();
        private static List<Coroutine> routines = new List<Coroutine>();
        private static List<Invoked> invokes = new List<Invoked>();
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static MainThread mainThread = new MainThread();
        private static bool building;
        private static string pendingScene;
        internal static string activeScene = "";
        internal static int frame;

        private class Invoked
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        /// <summary>
        /// Puts the engine back as it is when the player starts: no objects, no prefs, time zero.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in roots)
            {
                MarkDestroyed(root);
            }
            roots.Clear();
            routines.Clear();
            invokes.Clear();
            UI.Graphic.dirty.Clear();
            mainThread.Clear();
            building = false;
            pendingScene = null;
            activeScene = "";
            frame = 0;
            Time.Reset();
            Input.Release(KeyCode.None);
            PlayerPrefs.Clear();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Builds a scene at once, as the player does with its first scene.
        /// </summary>
        public static void LoadScene(string name)
        {
            Invoke(() => BuildScene(name));
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        /// <summary>
        /// Keeps an object out of the scene as a prefab: it never wakes, and Instantiate copies it.
        /// </summary>
        public static GameObject Prefab(GameObject obj)
        {
            obj.isPrefab = true;
            roots.Remove(obj);
            return obj;
        }

        public static IEnumerable<GameObject> Roots()
        {
            return roots.ToArray();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke(RunFrame);
            }
        }

        public static void Wait(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / FrameStep - 0.0001f));
        }

        /// <summary>
        /// Runs a call as the engine's main thread: continuations of tasks started in it come
        /// back to this thread and run at the start of a later frame.
        /// </summary>
        public static void Invoke(Action action)
        {
            if (TaskScheduler.Current == mainThread)
            {
                action();
                return;
            }
            Task task = new Task(action);
            task.RunSynchronously(mainThread);
            task.GetAwaiter().GetResult();
        }

        private static void RunFrame()
        {
            frame++;
            Time.Advance();
            mainThread.RunPending();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            List<Component> parts = new List<Component>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, behaviours, parts);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Only Start and Update are sent each frame: Unity's player loop also calls
            // FixedUpdate and LateUpdate, which this loop never sends, so code in those methods
            // does not run here.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.isActiveAndEnabled)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Component part in parts)
            {
                if (part.IsAlive && part.go.activeInHierarchy)
                {
                    part.Tick();
                }
            }
            foreach (Invoked invoked in invokes.ToArray())
            {
                if (invoked.owner.isActiveAndEnabled && Time.time >= invoked.next)
                {
                    invoked.next += invoked.rate;
                    Send(invoked.owner, invoked.method);
                }
            }
            foreach (Coroutine routine in routines.ToArray())
            {
                if (!routine.done && CanResume(routine))
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(r => r.done);
            Input.Release(KeyCode.None);
            UI.Graphic.RebuildDirty();
            if (pendingScene != null)
            {
                BuildScene(pendingScene);
            }
        }

        private static void Collect(GameObject obj, List<MonoBehaviour> behaviours, List<Component> parts)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in obj.components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)component);
                }
                else
                {
                    parts.Add(component);
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Collect(child.gameObject, behaviours, parts);
            }
        }

        private static void BuildScene(string name)
        {
            pendingScene = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("No scene " + name + " to load");
                return;
            }
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    Destroy(root);
                }
            }
            HashSet<GameObject> before = new HashSet<GameObject>(roots);
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            activeScene = name;
            foreach (GameObject root in roots.ToArray())
            {
                if (!before.Contains(root) && root.activeInHierarchy)
                {
                    WakeTree(root);
                }
            }
        }

        internal static void Created(GameObject obj)
        {
            roots.Add(obj);
        }

        internal static void AddRoot(GameObject obj)
        {
            if (!obj.isPrefab && !roots.Contains(obj))
            {
                roots.Add(obj);
            }
        }

        internal static void RemoveRoot(GameObject obj)
        {
            roots.Remove(obj);
        }

        internal static void ActivityChanged(GameObject obj, bool was)
        {
            bool now = obj.activeInHierarchy;
            if (was == now)
            {
                return;
            }
            if (now)
            {
                WakeTree(obj);
            }
            else
            {
                SleepTree(obj);
            }
        }

        internal static void Wake(Component component)
        {
            if (building)
            {
                return;
            }
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                component.Activated();
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.isActiveAndEnabled)
            {
                Send(behaviour, "OnEnable");
            }
        }

        private static void WakeTree(GameObject obj)
        {
            if (building)
            {
                return;
            }
            foreach (Component component in obj.components.ToArray())
            {
                if (component.IsAlive && obj.activeInHierarchy)
                {
                    Wake(component);
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    WakeTree(child.gameObject);
                }
            }
        }

        private static void SleepTree(GameObject obj)
        {
            foreach (Component component in obj.components.ToArray())
            {
                Sleep(component);
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    SleepTree(child.gameObject);
                }
            }
        }

        private static void Sleep(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            StopCoroutines(behaviour);
            invokes.RemoveAll(i => i.owner == (object)behaviour);
            if (behaviour.awoken && behaviour.enabled)
            {
                Send(behaviour, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!behaviour.IsAlive || !behaviour.go.activeInHierarchy || building)
            {
                return;
            }
            MonoBehaviour mono = behaviour as MonoBehaviour;
            if (mono == null || !mono.awoken)
            {
                return;
            }
            Send(mono, mono.enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Removal happens at once and no OnDestroy message is sent, whereas Unity's Object.Destroy
        /// waits until the end of the current frame and calls OnDestroy on the destroyed scripts.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if (gameObject != null)
            {
                if (gameObject.activeInHierarchy)
                {
                    SleepTree(gameObject);
                }
                if (gameObject.transform.parent != null)
                {
                    gameObject.transform.parent.children.Remove(gameObject.transform);
                }
                roots.Remove(gameObject);
                MarkDestroyed(gameObject);
            }
            else if (component != null)
            {
                if (component.go.activeInHierarchy)
                {
                    Sleep(component);
                }
                component.destroyed = true;
                component.go.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject obj)
        {
            obj.destroyed = true;
            foreach (Component component in obj.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in obj.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void KeepOnLoad(Object obj)
        {
            GameObject gameObject = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
            if (gameObject == null || gameObject.transform.parent != null)
            {
                Debug.LogWarning("Not kept across loads: not a root object");
                return;
            }
            gameObject.keepOnLoad = true;
        }

        /// <summary>
        /// Instantiate: copies an object with its children and components into the scene, points
        /// the references inside the copy at the copy, and wakes the copy.
        /// </summary>
        internal static Object Copy(Object original)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, copies);
                foreach (Object made in new List<Object>(copies.Values))
                {
                    if (made is Component && !(made is Transform))
                    {
                        PointInside(made, copies);
                    }
                }
            }
            finally
            {
                building = wasBuilding;
            }
            if (copy.activeInHierarchy)
            {
                WakeTree(copy);
            }
            return component != null ? copies[component] : copy;
        }

        private static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            // The copy keeps the source's name unchanged; Unity's Instantiate names the new object
            // with "(Clone)" appended.
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copies[source] = copy;
            Transform from = source.transform;
            Transform to = copy.transform;
            copies[from] = to;
            to.localScale = from.localScale;
            to.localPosition = from.localPosition;
            RectTransform rectFrom = from as RectTransform;
            RectTransform rectTo = to as RectTransform;
            rectTo.anchorMin = rectFrom.anchorMin;
            rectTo.anchorMax = rectFrom.anchorMax;
            rectTo.sizeDelta = rectFrom.sizeDelta;
            rectTo.anchoredPosition = rectFrom.anchoredPosition;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every field as it stands, private and unserialised ones
                // too, so apart from the arrays, generic lists and in-copy references that
                // PointInside rewrites, reference fields stay shared with the original; Unity's
                // Instantiate copies only serialised fields, makes new instances of serialisable
                // nested objects and leaves other fields at their initial values.
                Component made = (Component)clone.Invoke(component, null);
                made.go = copy;
                MonoBehaviour behaviour = made as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                roots.Remove(childCopy);
                childCopy.transform.parentTransform = to;
                to.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void PointInside(Object made, Dictionary<Object, Object> copies)
        {
            for (Type type = made.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(made);
                    Object reference = value as Object;
                    Object inside;
                    if (reference != null && copies.TryGetValue(reference, out inside))
                    {
                        field.SetValue(made, inside);
                    }
                    else if (value is Array)
                    {
                        Array array = (Array)((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            Object element = array.GetValue(i) as Object;
                            if (element != null && copies.TryGetValue(element, out inside))
                            {
                                array.SetValue(inside, i);
                            }
                        }
                        field.SetValue(made, array);
                    }
                    else if (value is IList && value.GetType().IsGenericType)
                    {
                        IList list = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object element in (IList)value)
                        {
                            Object item = element as Object;
                            list.Add(item != null && copies.TryGetValue(item, out inside) ? inside : element);
                        }
                        field.SetValue(made, list);
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.owner = owner;
            coroutine.stack.Push(routine);
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("No coroutine on " + owner.name + ": it is inactive");
                coroutine.done = true;
                return coroutine;
            }
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine routine in routines)
            {
                if (routine.owner == (object)owner)
                {
                    routine.done = true;
                }
            }
        }

        private static bool CanResume(Coroutine routine)
        {
            if (!routine.owner.IsAlive || !routine.owner.go.activeInHierarchy)
            {
                routine.done = true;
                return false;
            }
            if (frame < routine.resumeFrame || Time.time < routine.resumeTime)
            {
                return false;
            }
            Coroutine inner = routine.waitingOn as Coroutine;
            return inner == null || inner.done;
        }

        private static void Step(Coroutine routine)
        {
            while (true)
            {
                IEnumerator top = routine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    routine.done = true;
                    return;
                }
                if (!moved)
                {
                    routine.stack.Pop();
                    if (routine.stack.Count == 0)
                    {
                        routine.done = true;
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                routine.waitingOn = yielded;
                routine.resumeFrame = frame + 1;
                routine.resumeTime = 0;
                if (yielded is WaitForSeconds)
                {
                    routine.resumeTime = Time.time + ((WaitForSeconds)yielded).seconds - 0.0001f;
                }
                else if (yielded is IEnumerator)
                {
                    routine.stack.Push((IEnumerator)yielded);
                    continue;
                }
                return;
            }
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
        {
            Invoked invoked = new Invoked();
            invoked.owner = owner;
            invoked.method = method;
            invoked.next = Time.time + time;
            invoked.rate = rate;
            invokes.Add(invoked);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
        }

        /// <summary>
        /// Calls a message such as Awake or Update by name, private ones too, as Unity does. An
        /// exception is logged and the game goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(behaviour, null);
                if (result is IEnumerator && behaviour.IsAlive)
                {
                    behaviour.StartCoroutine((IEnumerator)result);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        private static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            messages[key] = found;
            return found;
        }

        /// <summary>
        /// The engine's main thread as a task scheduler: what is queued on it waits for a frame.
        /// </summary>
        private class MainThread : TaskScheduler
        {
            private readonly Queue<Task> queue = new Queue<Task>();

            protected override void QueueTask(Task task)
            {
                lock (queue)
                {
                    queue.Enqueue(task);
                }
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return !taskWasPreviouslyQueued && TryExecuteTask(task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                lock (queue)
                {
                    return queue.ToArray();
                }
            }

            public void RunPending()
            {
                int count;
                lock (queue)
                {
                    count = queue.Count;
                }
                for (int i = 0; i < count; i++)
                {
                    Task task;
                    lock (queue)
                    {
                        task = queue.Dequeue();
                    }
                    TryExecuteTask(task);
                }
            }

            public void Clear()
            {
                lock (queue)
                {
                    queue.Clear();
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int resumeFrame;
        internal float resumeTime;
        internal object waitingOn;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }
}
