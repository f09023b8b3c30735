using UnityEngine;

namespace Valkyrie.VPaint
{

    /// <summary>
    /// Contains data that will be affecting the vertices
    /// </summary>
    [System.Serializable]
    public class VPaintVertexData
    {
        /// <summary>
        /// Object that is affecting the colors. 
        /// Could be IVPaintIdentifier or VPaintObject
        /// </summary>
        public Object colorer;

        /// <summary>
        /// Both typed views read and write the single colorer field, so setting one replaces what
        /// the other returns.
        /// </summary>
        public IVPaintIdentifier identifier { get { return this.colorer as IVPaintIdentifier; } set { this.colorer = value as Object; } }
        public VPaintObject vpaintObject { get { return this.colorer as VPaintObject; } set { this.colorer = value; } }

        /// <summary>
        /// Colors of the Object 
        /// </summary>
        public Color[] colors;

        /// <summary>
        /// Transparency of the Object 
        /// </summary>
        public float[] transparency;

        /// <summary>
        /// The colors are copied element by element, so editing the clone never changes this
        /// instance's colors. The colorer reference is shared, not copied.
        /// </summary>
        public VPaintVertexData Clone()
        {
            var v = new VPaintVertexData();
            v.colorer = this.colorer;
            v.colors = new Color[this.colors.Length];
            v.transparency = new float[this.colors.Length];
            for (int i = 0; i < this.colors.Length; i++)
            {
                v.colors[i] = this.colors[i];
                v.transparency[i] = this.transparency[i];
            }
            return v;
        }
    }
}
