/*
 * Stretches or squeezes child meshes around the world vertical axis once at start. Each vertex
 * whose horizontal distance from the world origin exceeds deformationBeginRadius has the part
 * beyond that radius multiplied by scale, and keeps its height.
 */
using UnityEngine;

public class RadialScaler : MonoBehaviour
{
    Vector2 magTemp = new Vector2(0f, 0f);
    MeshFilter[] meshFilters;
    public float deformationBeginRadius;
    public float scale;

    // Start is called before the first frame update
    void Start()
    {
        meshFilters = GetComponentsInChildren<MeshFilter>();
        deform();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Works in world space so parent transforms count, then converts back to each mesh's local
    /// space. Example: radius 10, scale 2, a vertex at distance 12 moves to 10 + 2 × 2 = 14 along
    /// the same direction.
    /// </summary>
    public void deform()
    {
        for (int m = 0; m < meshFilters.Length; m++)
        {
            MeshFilter meshFilter = meshFilters[m];

            // Reading .mesh gives each filter its own mesh instance, so these edits leave the
            // shared asset unchanged.
            Vector3[] vertices = meshFilter.mesh.vertices;
            Transform vertexTransform = meshFilter.transform;
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 vertex = vertices[i];
                Vector3 worldSpaceVertex = vertexTransform.TransformPoint(vertex);

                if (magnitudeXZ(worldSpaceVertex) > deformationBeginRadius)
                {
                    float deformedY = worldSpaceVertex.y;
                    // Height is zeroed so that normalized gives the horizontal direction, then
                    // restored.
                    worldSpaceVertex.y = 0f;
                    worldSpaceVertex = (scale * (worldSpaceVertex - worldSpaceVertex.normalized * deformationBeginRadius)) + worldSpaceVertex.normalized * deformationBeginRadius;

                    worldSpaceVertex.y = deformedY;

                    Vector3 localVertex = vertexTransform.InverseTransformPoint(worldSpaceVertex);
                    vertex.x = localVertex.x;
                    vertex.y = localVertex.y;
                    vertex.z = localVertex.z;
                }
                vertices[i] = vertex;
            }

            meshFilter.mesh.vertices = vertices;


        }
    }

    public float magnitudeXZ(Vector3 v)
    {
        magTemp.x = v.x;
        magTemp.y = v.z;
        return magTemp.magnitude;
    }
}
