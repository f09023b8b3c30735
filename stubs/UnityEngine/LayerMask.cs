// Stand-in for the Unity 4 engine (UnityEngine): the LayerMask struct. State only; it draws/plays nothing.
namespace UnityEngine
{
    /// <summary>Bit mask of layers; converts implicitly to and from int.</summary>
    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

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

        // Only the "Default" layer (0) is known; any other name gives -1.
        public static int NameToLayer(string layerName)
        {
            if (layerName == "Default")
            {
                return 0;
            }
            return -1;
        }
    }
}
