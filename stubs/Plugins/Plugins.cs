// Stand-ins for the Unity plug-ins the scripts use: DOTween (tweens moved on the frame loop),
// Lean Pool (LeanPool.Spawn/Despawn), Nice Vibrations (the vibration device: counts and logs),
// DragonBones (WorldClock, UnitySlot: empty, nothing calls them), and the namespaces PEUtils and
// UnityEngine.Assertions, which the scripts name but use nothing from.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween { internal virtual bool Tick(float dt) => false; }
    /// <summary>
    /// A Sequence here holds nothing and is never ticked; DOTween's sequences play the tweens
    /// appended to them.
    /// </summary>
    public class Sequence : Tween { }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Vector3 to;
        readonly float duration;
        readonly bool local;
        Vector3 from;
        float elapsed = -1;

        internal Tweener(Transform target, Vector3 to, float duration, bool local)
        {
            this.target = target; this.to = to; this.duration = duration; this.local = local;
        }

        internal override bool Tick(float dt)
        {
            if (target == null) return false;
            if (elapsed < 0) { from = local ? target.localPosition : target.position; elapsed = 0; }
            elapsed += dt;
            Vector3 p = Vector3.Lerp(from, to, duration <= 0 ? 1 : elapsed / duration);
            if (local) target.localPosition = p; else target.position = p;
            return elapsed < duration;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        public static Sequence Sequence() => new Sequence();

        internal static void Tick(float dt)
        {
            foreach (Tween t in tweens.ToList())
                if (!t.Tick(dt)) tweens.Remove(t);
        }

        internal static Tweener Add(Tweener t) { tweens.Add(t); return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => DOTween.Add(new Tweener(target, endValue, duration, false));
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => DOTween.Add(new Tweener(target, endValue, duration, true));
        /// <summary>
        /// This stub returns the tween and ignores the flag, and a finished tween is always
        /// dropped; DOTween's SetAutoKill decides whether a tween is killed on completion.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween => t;
    }
}

namespace Lean.Pool
{
    public static class LeanPool
    {
        static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
        static readonly Dictionary<GameObject, List<GameObject>> despawned = new Dictionary<GameObject, List<GameObject>>();

        /// <summary>Reuses a despawned clone of the prefab, else makes one.</summary>
        public static GameObject Spawn(GameObject prefab, Transform parent = null, bool worldPositionStays = false)
        {
            if (prefab == null) { Debug.LogError("LeanPool: attempting to spawn a null prefab"); return null; }
            if (despawned.TryGetValue(prefab, out List<GameObject> free))
            {
                free.RemoveAll(c => c == null);
                if (free.Count > 0)
                {
                    GameObject clone = free[0];
                    free.RemoveAt(0);
                    clone.transform.SetParent(parent, worldPositionStays);
                    clone.transform.localPosition = prefab.transform.localPosition;
                    clone.SetActive(true);
                    return clone;
                }
            }
            GameObject made = Object.Instantiate(prefab, parent, worldPositionStays);
            prefabOf[made] = prefab;
            return made;
        }

        public static void Despawn(GameObject clone, float delay = 0f)
        {
            Engine.Later(delay, () =>
            {
                if (clone == null || !prefabOf.TryGetValue(clone, out GameObject prefab)) return;
                clone.SetActive(false);
                if (!despawned.TryGetValue(prefab, out List<GameObject> free)) despawned[prefab] = free = new List<GameObject>();
                if (!free.Contains(clone)) free.Add(clone);
            });
        }
    }
}

namespace MoreMountains.NiceVibrations
{
    /// <summary>The phone's vibration device: counts and logs each vibration.</summary>
    public static class MMVibrationManager
    {
        public static int vibrations;
        public static void Vibrate() { vibrations++; Debug.Log("vibrate"); }
        /// <summary>
        /// These are empty in this stub; the plug-in's calls set up and release the iOS haptic
        /// engine.
        /// </summary>
        public static void iOSInitializeHaptics() { }
        public static void iOSReleaseHaptics() { }
    }
}

namespace DragonBones
{
    public class WorldClock { }
    public class UnitySlot { }
}

namespace PEUtils { internal static class Empty { } }
namespace UnityEngine.Assertions { internal static class Empty { } }
