// Stand-in for the Unity 4 engine (UnityEngine): the script base class and its coroutines
// (by enumerator and by name, nested, WaitForSeconds in scaled time, WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every script. The player calls Awake, OnEnable, Start, Update, LateUpdate, OnGUI,
    /// OnDisable and OnDestroy by name, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awakeCalled;
        internal bool onEnableCalled;
        internal bool startCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        /// <summary>
        /// Runs the routine at once up to its first yield, then each frame as it asks.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!", this);
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            IEnumerator routine = method.Invoke(this, args) as IEnumerator;
            return StartCoroutine(routine, methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.methodName == methodName)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.Stop();
            }
        }
    }

    /// <summary>
    /// Base of what a coroutine may yield.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Waits the given seconds of scaled game time.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitingFor;
        private float _resumeTime;
        internal bool done;
        internal int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            _stack.Clear();
            owner.coroutines.Remove(this);
        }

        /// <summary>
        /// True when what the routine waits for is over.
        /// </summary>
        internal bool Ready()
        {
            if (_waitingFor == null)
            {
                return true;
            }
            if (_waitingFor is WaitForSeconds)
            {
                return Time.time >= _resumeTime - 0.00001f;
            }
            Coroutine other = _waitingFor as Coroutine;
            if (other != null)
            {
                return other.done;
            }
            WWW www = _waitingFor as WWW;
            if (www != null)
            {
                www.WaitUntilDone();
                return true;
            }
            return true;
        }

        /// <summary>
        /// Runs the routine up to its next yield.
        /// </summary>
        internal void Step()
        {
            lastFrame = Time.frameCount;
            _waitingFor = null;
            while (_stack.Count > 0 && !done)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    _stack.Push(nested);
                    continue;
                }
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                {
                    _resumeTime = Time.time + wait.seconds;
                }
                _waitingFor = current;
                return;
            }
            if (!done)
            {
                done = true;
                owner.coroutines.Remove(this);
            }
        }
    }
}
