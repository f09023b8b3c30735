// Stand-in for the Unity 4 engine (UnityEngine): the Bounds struct (axis-aligned box). Real math; it draws/plays nothing.
namespace UnityEngine
{
    /// <summary>Axis-aligned bounding box given by centre and extents (half size), as in Unity 4.</summary>
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Extents * 2f; }
            set { m_Extents = value * 0.5f; }
        }

        public Vector3 extents
        {
            get { return m_Extents; }
            set { m_Extents = value; }
        }

        public Vector3 min
        {
            get { return m_Center - m_Extents; }
        }

        public Vector3 max
        {
            get { return m_Center + m_Extents; }
        }

        public void Encapsulate(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            lo = new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z));
            hi = new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z));
            m_Extents = (hi - lo) * 0.5f;
            m_Center = lo + m_Extents;
        }

        // Slab test. A ray starting inside the box hits at distance 0.
        public bool IntersectRay(Ray ray, out float distance)
        {
            distance = 0f;
            float tMin = 0f;
            float tMax = float.PositiveInfinity;
            Vector3 lo = min;
            Vector3 hi = max;
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : (i == 1 ? o.y : o.z);
                float di = i == 0 ? d.x : (i == 1 ? d.y : d.z);
                float loi = i == 0 ? lo.x : (i == 1 ? lo.y : lo.z);
                float hii = i == 0 ? hi.x : (i == 1 ? hi.y : hi.z);
                if (Mathf.Abs(di) < 1E-12f)
                {
                    if (oi < loi || oi > hii)
                    {
                        return false;
                    }
                }
                else
                {
                    float t1 = (loi - oi) / di;
                    float t2 = (hii - oi) / di;
                    if (t1 > t2)
                    {
                        float tmp = t1;
                        t1 = t2;
                        t2 = tmp;
                    }
                    tMin = Mathf.Max(tMin, t1);
                    tMax = Mathf.Min(tMax, t2);
                    if (tMin > tMax)
                    {
                        return false;
                    }
                }
            }
            distance = tMin;
            return true;
        }
    }
}
