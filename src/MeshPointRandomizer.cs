/*
 * Picks random points spread evenly by area over a mesh's surface, in world space. The constructor
 * moves every triangle into world space and records each area and their sum. RandomPosition draws
 * a percentage, walks the triangles' running share of the total to choose one, then picks an
 * even-spread point inside it.
 */
using UnityEngine;

public class MeshPointRandomizer {

    private Mesh _mesh;
    private float _meshSize = 0f;
    private Triangle[] _triangles;

    public MeshPointRandomizer(Mesh mesh, Transform transform) {
        CalculateMeshAreas(mesh, transform);
    }

    public float MeshSize { get { return _meshSize; } }
    public Triangle[] Triangles { get { return _triangles; } }

    public Vector3 RandomPosition() {
        return RandomPosition(_meshSize);
    }

    public Vector3 RandomPosition(float size) {
        // The draw is a percentage, and each triangle owns a slice of 0..100 as wide as its share;
        // for example, areas 3 and 1 give slices 0..75 and 75..100.
        float randomArea = UnityEngine.Random.Range(0.000001f, 100f);
        float prevArea = 0f;
        for (int i = 0; i < _triangles.Length; i++) {
            float nextArea = prevArea;
            nextArea += _triangles[i].GetPercentage(size);
            if (prevArea <= randomArea && randomArea <= nextArea) {

                float r1 = UnityEngine.Random.Range(0.0f, 1f);
                float r2 = UnityEngine.Random.Range(0.0f, 1f);

                // A pair summing past 1 lands in the mirrored half of the parallelogram. Folding
                // it back keeps the point inside the triangle and keeps the spread even.
                if (r1 + r2 >= 1f) {
                    r1 = 1f - r1;
                    r2 = 1f - r2;
                }

                Vector3 A = _triangles[i].points[0];
                Vector3 B = _triangles[i].points[1];
                Vector3 C = _triangles[i].points[2];

                Vector3 AB = B - A;
                Vector3 AC = C - A;

                return (A)+(r1 * AB) + (r2 * AC);
            }
            prevArea = nextArea;
        }
        // Reached when no slice covers the draw, for example when size exceeds the mesh total so
        // the slices add up to less than 100.
        return Vector3.zero;
    }

    private void CalculateMeshAreas(Mesh mesh, Transform transform) {
        _triangles = new Triangle[mesh.triangles.Length / 3];
        for (int i = 0; i < _triangles.Length; i++) {
            Matrix4x4 matrix = transform.localToWorldMatrix;
            Vector3 vertA = mesh.vertices[mesh.triangles[i * 3 + 0]];
            Vector3 vertB = mesh.vertices[mesh.triangles[i * 3 + 1]];
            Vector3 vertC = mesh.vertices[mesh.triangles[i * 3 + 2]];

            vertA = matrix.MultiplyPoint3x4(vertA);
            vertB = matrix.MultiplyPoint3x4(vertB);
            vertC = matrix.MultiplyPoint3x4(vertC);

            Vector3 edgeAB = vertB - vertA;
            Vector3 edgeAC = vertC - vertA;

            // The cross product's length is twice the triangle's area. Every triangle is doubled
            // alike, so the shares used for picking do not change.
            float area = Vector3.Cross(edgeAB, edgeAC).magnitude;
            _triangles[i] = new Triangle(new Vector3[] { vertA, vertB, vertC }, area);
            _meshSize += area;
        }
    }

    public struct Triangle {

        public Vector3[] points;
        public float area;
        public Vector3 centroid;

        public Triangle(Vector3[] vertices, float area) {
            points = vertices;
            this.area = area;
            // Mean of the three world-space corners.
            this.centroid = (vertices[0] + vertices[1] + vertices[2]) / 3f;
        }

        public float GetPercentage(float size) {
            return area / size * 100f;
        }
    }
}
