// Replacement for Valkyrie VPaint's VPaintObject (the vertex-painting plug-in; its other types are in
// src): a painted object with its vertices and their colours, which change at run time only when it is
// dynamic.
using UnityEngine;

namespace Valkyrie.VPaint
{
    public class VPaintObject : MonoBehaviour
    {
        /// <summary>
        /// Whether the colours may be changed at run time.
        /// </summary>
        public bool isDynamic;

        /// <summary>
        /// The painted vertices in local space and their colours, one for each.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];

        /// <summary>
        /// Gives each vertex the colour the modifier returns for its distance from a world position.
        /// </summary>
        public void ApplyPositionalModifier(Vector3 position, VPaintObjectPositionalModifier modifier)
        {
            if (!isDynamic)
            {
                throw new VPaintObjectNotDynamicException();
            }
            for (int i = 0; i < vertices.Length; i++)
            {
                colors[i] = modifier(colors[i], Vector3.Distance(transform.TransformPoint(vertices[i]), position));
            }
        }
    }
}
