// Stand-in for Unity's player loop. Not Unity API: the start (host/) and the tests drive it.
// One Step is a frame of fixed length: scene loads asked for on an earlier frame, Start,
// FixedUpdate, triggers, Update, coroutines, tweens, animators, then delayed calls and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(float at, Action action)> later = new List<(float, Action)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds objects the way a scene loads: all first, then Awake and OnEnable.</summary>
        public static void Build(Action build)
        {
            var before = new HashSet<GameObject>(roots);
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in roots.Where(r => !before.Contains(r)).ToList()) Activate(go);
        }

        /// <summary>A GameObject kept as an asset (a prefab): outside every scene, never awake.</summary>
        public static GameObject NewAsset(string name)
        {
            var go = new GameObject(name) { isAsset = true };
            roots.Remove(go);
            return go;
        }

        internal static void LoadNow(AsyncOperation op)
        {
            foreach (GameObject go in roots.Where(r => !r.dontDestroy).ToList()) DestroyNow(go);
            overlaps.Clear();
            if (scenes.TryGetValue(op.sceneName, out Action build)) Build(build);
            else Debug.LogError("Scene '" + op.sceneName + "' is not registered");
            op.progress = 1f;
        }

        /// <summary>Ends every object, DontDestroyOnLoad ones too, and all pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            later.Clear(); coroutines.Clear(); pendingLoads.Clear(); overlaps.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Time.time = 0; Time.frameCount = 0;
            Input.mousePosition = Vector3.zero;
            Input.SetMouseButton(0, false);
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.time += FrameTime;
            foreach (AsyncOperation op in pendingLoads.ToList()) { pendingLoads.Remove(op); LoadNow(op); }

            List<GameObject> active = ActiveObjects().ToList();
            List<MonoBehaviour> behaviours = active.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "FixedUpdate");
            Triggers(active);
            foreach (MonoBehaviour b in behaviours)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
            RunCoroutines();
            DG.Tweening.DOTween.Tick(FrameTime);
            foreach (Animator a in active.SelectMany(go => go.GetComponents<Animator>()).ToList())
                if (a.isActiveAndEnabled && a.runtimeAnimatorController != null) a.runtimeAnimatorController.Tick(a, FrameTime);
            RunLater();
        }

        /// <summary>Runs the action at the end of the frame that is under way after delay seconds.</summary>
        public static void Later(float delay, Action action) => later.Add((Time.time + delay, action));

        static void RunLater()
        {
            var due = later.Where(l => l.at <= Time.time + 1e-4f).ToList();
            foreach (var item in due) later.Remove(item);
            foreach (var item in due) item.action();
        }

        // Each new overlap of a collider whose object has OnTriggerEnter calls it on both sides.
        static void Triggers(List<GameObject> active)
        {
            var colliders = active.SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToList();
            var bounds = colliders.ToDictionary(c => c, c => c.bounds);
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            // Unlike Unity, no Rigidbody or trigger flag is needed here, and only OnTriggerEnter
            // is sent; no Stay or Exit calls follow.
            foreach (Collider a in colliders.Where(c => c.GetComponents<MonoBehaviour>().Any(b => Method(b.GetType(), "OnTriggerEnter") != null)))
                foreach (Collider b in colliders)
                {
                    if (b.gameObject == a.gameObject || !bounds[a].Intersects(bounds[b])) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    if (now.Add(key) && !overlaps.Contains(key)) entered.Add(key);
                }
            overlaps = now;
            foreach (var (a, b) in entered)
            {
                if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>(roots.Where(r => r.activeSelf).Reverse());
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                Transform t = go.transform;
                for (int i = t.childCount - 1; i >= 0; i--)
                    if (t.GetChild(i).gameObject.activeSelf) stack.Push(t.GetChild(i).gameObject);
            }
        }

        // Awake then OnEnable on each behaviour, the object before its children; an object that
        // turns itself off in Awake leaves its children asleep.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (!go.activeInHierarchy) return;
                Wake(b);
            }
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
                if (b.awoken && b.enabled) Call(b, "OnDisable");
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.isActiveAndEnabled) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = obj is Component t ? t.gameObject : (GameObject)obj;
            Deactivate(go);
            var all = go.GetComponentsInChildren<Component>(true);
            foreach (MonoBehaviour b in all.OfType<MonoBehaviour>())
                if (b.awoken) Call(b, "OnDestroy");
            go.transform.Detach();
            roots.Remove(go);
            foreach (Component part in all) { part.destroyed = true; part.gameObjectField.destroyed = true; }
        }

        /// <summary>Calls a method by name, private ones and those of base classes too.</summary>
        internal static void Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (Advance(co)) coroutines.Add(co);
            return co;
        }

        static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e) { Debug.LogException(e); return false; }
            // Any yielded value other than WaitForSeconds waits just one frame, a nested
            // IEnumerator or Coroutine included; Unity waits for a nested routine to finish.
            co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0f);
            co.frame = Time.frameCount;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.frame >= Time.frameCount || co.resumeAt > Time.time + 1e-4f) continue;
                if (!Advance(co)) coroutines.Remove(co);
            }
        }
    }
}
