// Plain stand-in for Valkyrie VPaint's VPaintObject (the vertex-painting plug-in; its other types are in
// src): the component type that src's vertex data refers to.
using UnityEngine;

namespace Valkyrie.VPaint
{
    public class VPaintObject : MonoBehaviour
    {
    }
}
