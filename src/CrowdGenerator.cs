/*
 * Builds a crowd mesh from stacked vertical strips, one per row. Each strip is interpolated
 * between the four corner points, its width is cut down to whole seats, and its UVs get random
 * offsets so that rows show varied texture regions. Start does the building. The component runs in
 * edit mode, and Update watches Inspector toggles: one calls Start again to rebuild, and the
 * others spawn or remove four gizmo objects. While the gizmos exist, their local positions are
 * copied back into the corner fields every frame.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CrowdGenerator : MonoBehaviour
{


    [Header("Positioning")]
    public Vector3 bottomLeft = new Vector3(0, 0, 0);
    public Vector3 bottomRight = new Vector3(10, 0, 0);
    public Vector3 topRight = new Vector3(10, 5, 15);
    public Vector3 topLeft = new Vector3(0, 5, 15);
    public float height = 1;


    [Header("Crowd Construction")]
    public float rowsPerMeter = 1;
    public float seatsPerMeter = 1;
    public int rows = 10;
    [HideInInspector]
    public int seats = 20;
    /// <summary>
    /// Each row multiplies this by a random whole number from 0 to 3, which picks one of four
    /// vertical texture bands.
    /// </summary>
    public Vector2 perRowUVOffset = new Vector2(0.041666668f,0.041666668f); //this should be auto calculated...
    [Header("References")]
    public MeshFilter meshFilter;

    [Header("UV setting")]
    public int seatsInUV;

    [Header("Generated arrays")]
    public List<Vector3> vertices;
    public Vector2[] uvs;
    public int[] triangles;
    /// <summary>
    /// These Inspector toggles are read by Update and then cleared.
    /// </summary>
    public bool GenerateAgain;
    public bool GeneratePositioningGizmosAgain;
    public bool RemovePositioningGizmos;
    /// <summary>
    /// True while the four gizmo objects exist and their positions override the corner fields.
    /// </summary>
    public bool generatedGizmos;
    public GameObject gizmoPrefab;
    public GameObject bl;
    public GameObject br;
    public GameObject tl;
    public GameObject tr;

    // Start is called before the first frame update
    void Start()
    {
        // The row count is the perpendicular distance from bottomLeft to the top edge times
        // rowsPerMeter, truncated. With the default corners that distance is sqrt(5² + 15²) ≈
        // 15.8, giving 15 rows. Zero rows would put a division by zero into the Lerp factor below.
        float currentDistance = distanceBetweenPointAndLine(topLeft, topRight, bottomLeft);
        rows = (int)(currentDistance * rowsPerMeter);
        // The loop emits rows + 1 strips, including both the top and bottom edges. The arrays are
        // therefore sized (rows + 1) × 4 and × 6, and the list grows past its initial capacity.
        vertices = new List<Vector3>(rows * 4);
        uvs = new Vector2[(rows + 1) * 4];
        triangles = new int[(rows + 1) * 6];
        Mesh mesh = new Mesh();

        Vector3 stepper = (topLeft - bottomLeft) / rows;
        for (int i = 0; i < rows + 1; i++) {
            int vert = i * 4;
            int tri = i * 6;
            //generate 4 points for 1 row:
            Vector3 left = Vector3.Lerp(topLeft, bottomLeft, (float)i / rows);
            Vector3 right = Vector3.Lerp(topRight, bottomRight, (float)i / rows);
            currentDistance = Vector3.Distance(left, right);
            Debug.Log("distance:" + currentDistance);
            seats = (int)(currentDistance * seatsPerMeter);
            Debug.Log("seats:"+seats);
            Debug.Log("here>" + right+"distance" + (seats / seatsPerMeter).ToString());
            // The seat count is truncated, and right is pulled back toward left so the strip is
            // exactly seats / seatsPerMeter long. For example, a 10.7 m row at 1 seat per metre
            // gets 10 seats and a 10 m strip.
            right = left + (right - left).normalized * (seats / seatsPerMeter);
            Debug.Log(">" + right);
            vertices.Add(left);
            // The upper vertices sit height above the lower ones. vert indexes this row's first
            // vertex, which holds because every pass adds exactly four vertices.
            vertices.Add(vertices[vert] + Vector3.up * height);
            vertices.Add(right);
            vertices.Add(vertices[vert + 2] + Vector3.up * height);

            //triangle set
            //1     3
            //0     2
            triangles[tri + 0] = vert;
            triangles[tri + 1] = vert + 1;
            triangles[tri + 2] = vert + 3;
            triangles[tri + 3] = vert;
            triangles[tri + 4] = vert + 3;
            triangles[tri + 5] = vert + 2;
            //uvs
            Vector2 uvOffset = perRowUVOffset * Random.Range(0, 4);
            // The horizontal shift is a random whole number of seat tiles, k / seatsInUV with k
            // from 0 to seatsInUV − 1.
            uvOffset.x += (1f / seatsInUV) * Random.Range(0, seatsInUV);
            uvs[vert + 0] = new Vector2(0, 0) + uvOffset;
            uvs[vert + 1] = new Vector2(0, 1) + uvOffset;
            // U spans seats / seatsInUV, so 10 seats with seatsInUV 5 run from 0 to 2 before the
            // offset.
            uvs[vert + 2] = new Vector2((float)seats / (float)seatsInUV, 0) + uvOffset;
            uvs[vert + 3] = new Vector2((float)seats / (float)seatsInUV, 1) + uvOffset;
        }

        mesh.SetVertices(vertices);
        mesh.SetTriangles(triangles, 0);
        mesh.uv = uvs;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        meshFilter.mesh = mesh;

    }

    /// <summary>
    /// Returns the perpendicular distance from Pt to the infinite line through A and B, computed as
    /// |(A − Pt) × (A − B)| / |A − B|. If A equals B, this divides by zero.
    /// </summary>
    public float distanceBetweenPointAndLine(Vector3 A, Vector3 B, Vector3 Pt) {
        Vector3 AC = A - Pt;
        Vector3 AB = A - B;
        float dist = Vector3.Cross(AC, AB).magnitude / AB.magnitude;
        return dist;
    }

    /// <summary>
    /// ExecuteInEditMode makes this run in the editor as well, so the toggles take effect without
    /// entering play mode.
    /// </summary>
    public void Update() {
        if (GenerateAgain) {
            Start();
            GenerateAgain = false;
        }

        if (GeneratePositioningGizmosAgain) {
            // Gizmos are created only when none are flagged as present, but the flag is set in
            // either case.
            if(!generatedGizmos)
                 generatePositioningGizmos();
            generatedGizmos = true;
            GeneratePositioningGizmosAgain = false;
        }

        if (RemovePositioningGizmos) {

            if (generatedGizmos) {
                // Destroy is only valid in play mode; edit mode needs DestroyImmediate.
                if (Application.isPlaying) Destroy(bl); else DestroyImmediate(bl);
                if (Application.isPlaying) Destroy(br); else DestroyImmediate(br);
                if (Application.isPlaying) Destroy(tl); else DestroyImmediate(tl);
                if (Application.isPlaying) Destroy(tr); else DestroyImmediate(tr);
            }
            bl = null;
            br = null;
            tl = null;
            tr = null;
            
            generatedGizmos = false;
            GeneratePositioningGizmosAgain = false;
            RemovePositioningGizmos = false;
        }
        // Dragging the gizmos reshapes the corners every frame, but the mesh itself only changes
        // on the next GenerateAgain.
        if (generatedGizmos) {
            bottomLeft = bl.transform.localPosition;
            bottomRight = br.transform.localPosition;
            topLeft = tl.transform.localPosition;
            topRight = tr.transform.localPosition;
        }
    }
    /// <summary>
    /// Each missing gizmo is placed at the world point of its corner and parented here, so its
    /// localPosition reads back as that corner.
    /// </summary>
    public void generatePositioningGizmos() {
        if (bl == null)
        bl = Instantiate(gizmoPrefab, this.transform.TransformPoint(bottomLeft),this.transform.rotation, this.transform);

         if(br == null)
        br = Instantiate(gizmoPrefab, this.transform.TransformPoint(bottomRight), this.transform.rotation, this.transform);

        if(tl == null)
        tl = Instantiate(gizmoPrefab, this.transform.TransformPoint(topLeft), this.transform.rotation, this.transform);

        if(tr== null)
        tr = Instantiate(gizmoPrefab, this.transform.TransformPoint(topRight), this.transform.rotation, this.transform);
    }

}
