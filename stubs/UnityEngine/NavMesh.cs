// Stand-in for the Unity 4 engine (UnityEngine): NavMesh queries, NavMeshHit and NavMeshPath. State only; it draws/plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Result of a path calculation.</summary>
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathInvalid = 2
    }

    /// <summary>Result of a NavMesh query.</summary>
    public struct NavMeshHit
    {
        private Vector3 m_Position;
        private float m_Distance;
        private bool m_Hit;

        public Vector3 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
        }

        public bool hit
        {
            get { return m_Hit; }
            set { m_Hit = value; }
        }
    }

    /// <summary>A path as a list of corner points.</summary>
    public class NavMeshPath
    {
        private Vector3[] m_Corners = new Vector3[0];
        private NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;

        public Vector3[] corners
        {
            get { return m_Corners; }
            internal set { m_Corners = value; }
        }

        public NavMeshPathStatus status
        {
            get { return m_Status; }
            internal set { m_Status = value; }
        }
    }

    /// <summary>Navigation mesh queries; every point counts as on the mesh and every path is a straight line.</summary>
    public static class NavMesh
    {
        private static List<string> s_LayerNames = new List<string>(new string[] { "Default", "Not Walkable", "Jump" });
        private static Dictionary<int, float> s_LayerCosts = new Dictionary<int, float>();

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
        {
            hit = new NavMeshHit();
            hit.position = sourcePosition;
            hit.hit = true;
            hit.distance = 0f;
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
        {
            path.corners = new Vector3[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        // Unknown names are registered on first ask and get the next free index.
        public static int GetNavMeshLayerFromName(string layerName)
        {
            int index = s_LayerNames.IndexOf(layerName);
            if (index < 0)
            {
                s_LayerNames.Add(layerName);
                index = s_LayerNames.Count - 1;
            }
            return index;
        }

        public static float GetLayerCost(int layer)
        {
            float cost;
            if (s_LayerCosts.TryGetValue(layer, out cost))
            {
                return cost;
            }
            return 1f;
        }
    }
}
