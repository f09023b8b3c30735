// Replacement for the HOTween tween plug-in (Holoville.HOTween): the static entry points the game calls.
// Tweens advance every frame from a hidden game object kept across level loads, created on the first tween.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Creates, finds and drives the running tweens and sequences.
    /// </summary>
    public class HOTween : MonoBehaviour
    {
        private static HOTween _instance;
        private static readonly List<ABSTweenComponent> _tweens = new List<ABSTweenComponent>();
        private float _lastRealtime;

        /// <summary>
        /// A tween from the target's current values to the ones in parms; it plays at once.
        /// </summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tweener = new Tweener(target, duration, parms, false);
            Add(tweener);
            return tweener;
        }

        /// <summary>
        /// A tween from the values in parms back to the target's current ones; the target jumps to
        /// the start values at once.
        /// </summary>
        public static Tweener From(object target, float duration, TweenParms parms)
        {
            Tweener tweener = new Tweener(target, duration, parms, true);
            Add(tweener);
            return tweener;
        }

        /// <summary>
        /// Stops and removes every running tween of the target.
        /// </summary>
        public static void Kill(object target)
        {
            foreach (ABSTweenComponent tween in _tweens.ToArray())
            {
                Tweener tweener = tween as Tweener;
                if (tweener != null && Equals(tweener.target, target))
                {
                    tweener.Kill();
                }
            }
        }

        /// <summary>
        /// True while a tween of the target runs (created, not paused and not complete).
        /// </summary>
        public static bool IsTweening(object target)
        {
            foreach (ABSTweenComponent tween in _tweens)
            {
                Tweener tweener = tween as Tweener;
                if (tweener != null && Equals(tweener.target, target) && !tweener.isPaused && !tweener.isComplete)
                {
                    return true;
                }
            }
            return false;
        }

        public static void Play(Tweener tweener)
        {
            tweener.Play();
        }

        public static void Pause(Tweener tweener)
        {
            tweener.Pause();
        }

        internal static void Add(ABSTweenComponent tween)
        {
            if (_instance == null)
            {
                _tweens.Clear();
                GameObject go = new GameObject("HOTween");
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<HOTween>();
            }
            _tweens.Add(tween);
        }

        internal static void Remove(ABSTweenComponent tween)
        {
            _tweens.Remove(tween);
        }

        private void Awake()
        {
            _lastRealtime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Advances every tween by the frame time, unscaled for TimeScaleIndependentUpdate; tweens
        /// whose target was destroyed are killed.
        /// </summary>
        private void Update()
        {
            float realDelta = Time.realtimeSinceStartup - _lastRealtime;
            _lastRealtime = Time.realtimeSinceStartup;
            foreach (ABSTweenComponent tween in _tweens.ToArray())
            {
                if (tween.IsDestroyed())
                {
                    tween.Kill();
                }
                else
                {
                    tween.Advance(tween.updateType == UpdateType.TimeScaleIndependentUpdate ? realDelta : Time.deltaTime);
                }
            }
        }
    }
}
