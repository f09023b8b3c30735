// Replacement for the HOTween tween plug-in (Holoville.HOTween): tweeners and sequences, with their
// timeline (delay, loops, Restart and Yoyo) and their play, pause, rewind, complete and kill controls.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    /// <summary>
    /// What a sequence can hold.
    /// </summary>
    public interface IHOTweenComponent
    {
    }

    /// <summary>
    /// Base of Tweener and Sequence: the timeline. Elapsed time counts the delay, then the loops
    /// one after another; a Yoyo loop of odd index runs backwards.
    /// </summary>
    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        protected float _duration;
        protected float _delay;
        private int _loops;
        private LoopType _loopType;
        private UpdateType _updateType;
        private TweenDelegate.TweenCallback _onStart;
        private TweenDelegate.TweenCallback _onComplete;
        private float _elapsed;
        private bool _isPaused;
        private bool _isComplete;
        private bool _started;

        protected void SetParms<T>(ABSTweenComponentParms<T> parms, bool paused) where T : ABSTweenComponentParms<T>
        {
            _loops = parms.loops;
            _loopType = parms.loopType;
            _updateType = parms.updateType;
            _onStart = parms.onStart;
            _onComplete = parms.onComplete;
            _isPaused = paused;
        }

        public bool isComplete
        {
            get { return _isComplete; }
        }

        public bool isPaused
        {
            get { return _isPaused; }
        }

        internal UpdateType updateType
        {
            get { return _updateType; }
        }

        /// <summary>
        /// Delay plus every loop; infinite loops never end.
        /// </summary>
        internal float TotalDuration
        {
            get { return _loops < 0 ? float.PositiveInfinity : _delay + _duration * _loops; }
        }

        public void Play()
        {
            _isPaused = false;
        }

        public void Pause()
        {
            _isPaused = true;
        }

        /// <summary>
        /// Back to the start values, paused.
        /// </summary>
        public virtual void Rewind()
        {
            _isComplete = false;
            _isPaused = true;
            Goto(0f, false);
        }

        /// <summary>
        /// Jumps to the end, running the callbacks on the way; endless loops have no end.
        /// </summary>
        public void Complete()
        {
            if (_isComplete || _loops < 0)
            {
                return;
            }
            Goto(TotalDuration, true);
        }

        public void Kill()
        {
            HOTween.Remove(this);
        }

        internal virtual bool IsDestroyed()
        {
            return false;
        }

        internal void Advance(float delta)
        {
            if (!_isPaused && !_isComplete)
            {
                Goto(_elapsed + delta, true);
            }
        }

        /// <summary>
        /// Puts the component at an elapsed time; fire runs OnStart, OnComplete and the callbacks.
        /// </summary>
        internal void Goto(float elapsed, bool fire)
        {
            bool end = elapsed >= TotalDuration;
            _elapsed = end ? TotalDuration : elapsed;
            if (_elapsed < _delay)
            {
                return;
            }
            if (!_started)
            {
                _started = true;
                Startup();
                if (fire && _onStart != null)
                {
                    _onStart();
                }
            }
            float time = _elapsed - _delay;
            int loop = end ? _loops - 1 : (_duration > 0f ? (int)(time / _duration) : 0);
            float loopTime = end ? _duration : time - loop * _duration;
            if (_loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                loopTime = _duration - loopTime;
            }
            ApplyTime(loopTime, fire);
            if (end)
            {
                _isComplete = true;
                HOTween.Remove(this);
                if (fire && _onComplete != null)
                {
                    _onComplete();
                }
            }
        }

        protected virtual void Startup()
        {
        }

        /// <summary>
        /// Sets the tweened values for a time inside one loop.
        /// </summary>
        protected abstract void ApplyTime(float loopTime, bool fire);
    }

    /// <summary>
    /// Tweens named fields or properties of one target.
    /// </summary>
    public class Tweener : ABSTweenComponent
    {
        private readonly object _target;
        private readonly EaseType _easeType;
        private readonly List<PropertyTween> _properties = new List<PropertyTween>();

        internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
        {
            _target = target;
            _duration = duration;
            _delay = parms.delay;
            _easeType = parms.easeType;
            SetParms(parms, false);
            foreach (KeyValuePair<string, object> prop in parms.props)
            {
                _properties.Add(new PropertyTween(target, prop.Key, prop.Value, isFrom));
            }
        }

        internal object target
        {
            get { return _target; }
        }

        internal override bool IsDestroyed()
        {
            UnityEngine.Object unityObject = _target as UnityEngine.Object;
            return _target == null || (!ReferenceEquals(unityObject, null) && unityObject == null);
        }

        protected override void Startup()
        {
            foreach (PropertyTween property in _properties)
            {
                property.Startup();
            }
        }

        protected override void ApplyTime(float loopTime, bool fire)
        {
            if (IsDestroyed())
            {
                return;
            }
            float position = Ease.Apply(_easeType, _duration > 0f ? loopTime / _duration : 1f);
            foreach (PropertyTween property in _properties)
            {
                property.Apply(position);
            }
        }
    }

    /// <summary>
    /// Plays appended tweens one after another and calls appended callbacks when reached. It is
    /// created paused.
    /// </summary>
    public class Sequence : ABSTweenComponent
    {
        private class Item
        {
            public float start;
            public ABSTweenComponent tween;
            public TweenDelegate.TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> _items = new List<Item>();

        public Sequence(SequenceParms parms)
        {
            SetParms(parms, true);
            HOTween.Add(this);
        }

        /// <summary>
        /// Adds a tween at the current end; the sequence controls it from now on.
        /// </summary>
        public void Append(IHOTweenComponent member)
        {
            Item item = new Item();
            item.start = _duration;
            item.tween = (ABSTweenComponent)member;
            HOTween.Remove(item.tween);
            _items.Add(item);
            _duration += item.tween.TotalDuration;
        }

        public void AppendCallback(TweenDelegate.TweenCallback callback)
        {
            Item item = new Item();
            item.start = _duration;
            item.callback = callback;
            _items.Add(item);
        }

        /// <summary>
        /// Puts every member at its start, the last first, so the first ones' start values stay.
        /// </summary>
        public override void Rewind()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                _items[i].fired = false;
                if (_items[i].tween != null)
                {
                    _items[i].tween.Rewind();
                }
            }
            base.Rewind();
        }

        protected override void ApplyTime(float loopTime, bool fire)
        {
            foreach (Item item in _items)
            {
                if (loopTime < item.start)
                {
                    continue;
                }
                if (item.tween != null)
                {
                    if (!item.tween.isComplete)
                    {
                        item.tween.Goto(loopTime - item.start, fire);
                    }
                }
                else if (fire && !item.fired)
                {
                    item.fired = true;
                    item.callback();
                }
            }
        }
    }
}
