using UnityEngine;

namespace Valkyrie.VPaint
{
    [System.Serializable]
    public class VPaintVertexCache
    {
        /// <summary>
        /// Object where vertices are from.
        /// </summary>
        public Object obj;

        /// <summary>
        /// Typed view of obj. It returns null when obj holds some other kind of Object.
        /// </summary>
        public VPaintObject vpaintObject { get { return obj as VPaintObject; } set { obj = value; } }

        /// <summary>
        /// Vertices of the Object 
        /// </summary>
        public Vector3 [] vertices;
    }
}
