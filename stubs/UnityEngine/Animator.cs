// Stand-in for the Unity 4 engine (UnityEngine): the Animator component. State only; it draws/plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Mecanim animator; keeps its parameters in dictionaries and animates nothing.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private Dictionary<string, int> m_Integers = new Dictionary<string, int>();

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
    }
}
