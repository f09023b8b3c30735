// Stand-in for the Unity 4 engine (UnityEngine): the Animator component. State only; it draws/plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Mecanim animator; keeps its parameters in dictionaries and animates nothing.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private Dictionary<string, int> m_Integers = new Dictionary<string, int>();
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, bool> m_Triggers = new Dictionary<string, bool>();
        private float m_Speed = 1f;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            m_Bools.TryGetValue(name, out value);
            return value;
        }

        public void SetInteger(string name, int value)
        {
            m_Integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            m_Integers.TryGetValue(name, out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            m_Floats.TryGetValue(name, out value);
            return value;
        }

        public void SetTrigger(string name)
        {
            m_Triggers[name] = true;
        }

        public void ResetTrigger(string name)
        {
            m_Triggers[name] = false;
        }
    }
}
