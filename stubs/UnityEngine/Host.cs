// Stand-in for the part of the Unity engine that runs a game: the scene, the life cycle (Awake, OnEnable,
// Start, Update, coroutines), the frame loop, the EventSystem's pointer input and the asset registry.
// The host (the example and the tests) drives it; none of this is in the engine's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Assets that Resources.Load finds, by path.</summary>
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        /// <summary>Every clip that played (AudioSource.Play and PlayClipAtPoint), in order.</summary>
        public static readonly List<AudioClip> Played = new List<AudioClip>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static int QuitCalls;
        /// <summary>Exceptions thrown by callbacks that the engine runs; the engine logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool Echo = true;

        /// <summary>Makes a hierarchy root that is held as an asset: outside the scene, never woken.</summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            go.wasActive = false;
            roots.Remove(go);
            return go;
        }

        // ---- scene ----

        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
        }

        internal static List<GameObject> SceneObjects()
        {
            return roots.ToArray().SelectMany(Walk).ToList();
        }

        internal static void Refresh(GameObject root)
        {
            foreach (GameObject go in Walk(root).ToList())
            {
                bool now = go.activeInHierarchy;
                if (now == go.wasActive) continue;
                go.wasActive = now;
                foreach (Component c in go.components.ToArray())
                {
                    if (now && !go.wasActive) break;
                    if (now) Wake(c); else Sleep(c);
                }
                if (!now)
                {
                    foreach (Coroutine co in coroutines) if (co.owner != null && co.owner.gameObject == go) co.done = true;
                }
            }
        }

        internal static void Wake(Component c)
        {
            c.OnActivated();
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.wasActive) Call(mb, "OnEnable");
        }

        internal static void Sleep(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable");
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            object result = Invoke(c, m, null);
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        private static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        // ---- frame loop ----

        /// <summary>Runs one frame of the given length: Start, Update, coroutines, engine parts and tweens.</summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Input.BeginFrame();
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        again = true;
                        Call(mb, "Start");
                    }
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Time.time >= co.resumeAt) Advance(co);
            coroutines.RemoveAll(co => co.done);
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) c.Tick(deltaTime);
            LeanTween.Step(deltaTime);
            DG.Tweening.DOTween.Step(deltaTime);
        }

        /// <summary>Runs frames until the given time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more = false;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.resumeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time + 1e-6f;
                return;
            }
            co.done = true;
        }

        // ---- input, as the EventSystem delivers it ----

        public static void Tap(GameObject target) { Tap(target, WorldToScreen(target)); }
        public static void Tap(GameObject target, Vector2 screen)
        {
            Pointer<IPointerDownHandler>(target, screen, Vector2.zero, (h, e) => h.OnPointerDown(e));
            Pointer<IPointerUpHandler>(target, screen, Vector2.zero, (h, e) => h.OnPointerUp(e));
            Pointer<IPointerClickHandler>(target, screen, Vector2.zero, (h, e) => h.OnPointerClick(e));
        }
        public static void Down(GameObject target) { Pointer<IPointerDownHandler>(target, WorldToScreen(target), Vector2.zero, (h, e) => h.OnPointerDown(e)); }
        public static void Up(GameObject target) { Pointer<IPointerUpHandler>(target, WorldToScreen(target), Vector2.zero, (h, e) => h.OnPointerUp(e)); }

        /// <summary>Presses the target at from (screen pixels), drags to to in the given number of steps
        /// (one frame each, after which during runs, if given) and releases it.</summary>
        public static void Drag(GameObject target, Vector2 from, Vector2 to, int steps = 10, Action<int> during = null)
        {
            Drag(target, Enumerable.Range(0, steps + 1).Select(i => Vector2.Lerp(from, to, (float)i / steps)).ToArray(), during);
        }

        /// <summary>Presses the target at the path's first point, drags through the others and releases it.</summary>
        public static void Drag(GameObject target, Vector2[] path, Action<int> during = null)
        {
            // Once pressed, the EventSystem keeps sending the drag and the release to the same object.
            if (!Reachable(target)) return;
            Pointer<IPointerDownHandler>(target, path[0], Vector2.zero, (h, e) => h.OnPointerDown(e), false);
            Pointer<IBeginDragHandler>(target, path[0], Vector2.zero, (h, e) => h.OnBeginDrag(e), false);
            for (int i = 1; i < path.Length; i++)
            {
                Pointer<IDragHandler>(target, path[i], path[i] - path[i - 1], (h, e) => h.OnDrag(e), false);
                Step();
                if (during != null) during(i);
            }
            Vector2 end = path[path.Length - 1];
            Pointer<IEndDragHandler>(target, end, Vector2.zero, (h, e) => h.OnEndDrag(e), false);
            Pointer<IPointerUpHandler>(target, end, Vector2.zero, (h, e) => h.OnPointerUp(e), false);
        }

        /// <summary>Drags by an offset in world units from the target's own place on screen.</summary>
        public static void DragBy(GameObject target, Vector2 worldOffset, int steps = 10)
        {
            Vector2 from = WorldToScreen(target);
            Vector2 to = Camera.main.WorldToScreenPoint(target.transform.position + (Vector3)worldOffset);
            Drag(target, from, to, steps);
        }

        public static Vector2 WorldToScreen(GameObject target) { return Camera.main.WorldToScreenPoint(target.transform.position); }

        /// <summary>True where the EventSystem would deliver pointer events to the target.</summary>
        public static bool Reachable(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            Collider2D collider = target.GetComponent<Collider2D>();
            if (collider == null) return true;
            if (!collider.enabled) return false;
            Camera cam = Camera.main;
            Physics2DRaycaster raycaster = cam == null ? null : cam.GetComponent<Physics2DRaycaster>();
            return raycaster == null || (raycaster.eventMask.value & (1 << target.layer)) != 0;
        }

        private static void Pointer<T>(GameObject target, Vector2 screen, Vector2 delta, Action<T, PointerEventData> send, bool check = true)
        {
            if (check && !Reachable(target)) return;
            PointerEventData data = new PointerEventData { position = screen, delta = delta };
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = t.gameObject.components.OfType<T>()
                    .Where(h => !(h is Behaviour b) || b.enabled).ToList();
                if (handlers.Count == 0) continue;
                foreach (T h in handlers) Run(() => send(h, data));
                return;
            }
        }

        /// <summary>Presses a key: Input.GetKeyDown sees it on the next frame.</summary>
        public static void PressKey(string key) { Input.Press(key); }
    }
}
