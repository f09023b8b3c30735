// Plain stand-in for the polygon editor plug-in's Polygon component: it keeps the outline points that
// were drawn in the editor (set by a view).
using System.Collections.Generic;
using UnityEngine;

namespace PolygonEditorPlugin
{
    public class Polygon : MonoBehaviour
    {
        public List<Vector3> Points = new List<Vector3>();
    }
}
