// Stand-in for the Unity 4 engine (UnityEngine): the LayerMask struct. State only; it draws/plays nothing.
namespace UnityEngine
{
    /// <summary>Bit mask of layers; converts implicitly to and from int.</summary>
    public struct LayerMask
    {
        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }
    }
}
