// Replacement for the HOTween tween plug-in (Holoville.HOTween): the fluent parameters of tweens and
// sequences, and the ease, loop and update types.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseOutSine,
        EaseOutQuad,
        EaseInCirc,
        EaseOutCirc,
        EaseInElastic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum UpdateType
    {
        Update,
        TimeScaleIndependentUpdate
    }

    /// <summary>
    /// Parameters shared by tweens and sequences; each setter returns the parameters themselves.
    /// </summary>
    public abstract class ABSTweenComponentParms<T> where T : ABSTweenComponentParms<T>
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Holoville.HOTween.UpdateType updateType = Holoville.HOTween.UpdateType.Update;
        internal TweenDelegate.TweenCallback onStart;
        internal TweenDelegate.TweenCallback onComplete;

        public T UpdateType(Holoville.HOTween.UpdateType type)
        {
            updateType = type;
            return (T)this;
        }

        /// <summary>
        /// The number of loops, -1 for endless ones, each restarting.
        /// </summary>
        public T Loops(int count)
        {
            return Loops(count, LoopType.Restart);
        }

        public T Loops(int count, LoopType type)
        {
            loops = count;
            loopType = type;
            return (T)this;
        }

        public T OnStart(TweenDelegate.TweenCallback callback)
        {
            onStart = callback;
            return (T)this;
        }

        public T OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return (T)this;
        }
    }

    /// <summary>
    /// What a tweener tweens (end values by field or property name), its ease and its delay.
    /// </summary>
    public class TweenParms : ABSTweenComponentParms<TweenParms>
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal float delay;

        /// <summary>
        /// The end value of a field or property; a second call with the same name replaces it.
        /// </summary>
        public TweenParms Prop(string name, object endValue)
        {
            for (int i = 0; i < props.Count; i++)
            {
                if (props[i].Key == name)
                {
                    props[i] = new KeyValuePair<string, object>(name, endValue);
                    return this;
                }
            }
            props.Add(new KeyValuePair<string, object>(name, endValue));
            return this;
        }

        public TweenParms Ease(EaseType type)
        {
            easeType = type;
            return this;
        }

        public TweenParms Delay(float seconds)
        {
            delay = seconds;
            return this;
        }
    }

    public class SequenceParms : ABSTweenComponentParms<SequenceParms>
    {
    }
}
