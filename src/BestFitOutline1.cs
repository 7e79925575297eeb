/*
 * A UI mesh effect that replaces a graphic's geometry with a single gradient rectangle. The
 * rectangle covers the bounds of all the graphic's vertices, widened by four serialized edge
 * offsets. ModifyMesh reads the vertex stream, lets ModifyVertices rewrite the first six vertices
 * as two triangles, and then hands back only those six.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/BestFit Outline1", 15)]
public class BestFitOutline1 : BaseMeshEffect
{
    /// <summary>
    /// The four offsets are added to the matching bound. top moves the top edge up when positive,
    /// and bot moves the bottom edge up when positive, so bot must be negative to extend the
    /// rectangle downward. left and right work the same way on the x bounds.
    /// </summary>
    [SerializeField]
    float top;

    [SerializeField]
    float bot;

    [SerializeField]
    float left;

    [SerializeField]
    float right;

    [SerializeField]
    Color32 topColor = Color.white;

    [SerializeField]
    Color32 bottomColor = Color.black;

    Vector3 v1 = Vector3.zero;

    Vector3 v2 = Vector3.zero;

    Vector3 v3 = Vector3.zero;

    Vector3 v4 = Vector3.zero;

    public override void ModifyMesh(VertexHelper vh)
    { List<UIVertex> verts = new List<UIVertex>();
        
        vh.GetUIVertexStream(verts);
        ModifyVertices(ref verts);
        // Only the first six vertices, which form the rebuilt rectangle, are passed on to the
        // mesh.
        if (verts.Count > 6)
            vh.AddUIVertexTriangleStream(verts.GetRange(0, 6));
        else
            vh.AddUIVertexTriangleStream(new List<UIVertex>());
    }

    public void ModifyVertices(ref List<UIVertex> vertexList)
    {
        if (!this.IsActive())
            return;

        int count = vertexList.Count;

        // With fewer than six vertices, there is nothing to rebuild, so the list stays unchanged.
        if (count < 6)
            return;

        float min_y = vertexList[0].position.y;
        float max_y = vertexList[0].position.y;
        float min_x = vertexList[0].position.x;
        float max_x = vertexList[0].position.x;
        for (int i = 1; i < count; ++i)
        {
            float y = vertexList[i].position.y;
            float x = vertexList[i].position.x;
            if (y > max_y)
            {
                max_y = y;
            }
            else if (y < min_y)
            {
                min_y = y;
            }
            if (x > max_x)
            {
                max_x = x;
            }
            else if (x < min_x)
            {
                min_x = x;
            }
        }
        max_y += top;
        min_y += bot;
        min_x += left;
        max_x += right;

        int vertCount = Mathf.Max(vertexList.Count, 12);
        // For a stream shorter than 12 vertices, vertCount is 12. The source vertices are read
        // from offsets counted back from vertCount.
        Vector2 uvCenter = (vertexList[vertCount - 12].uv0 + vertexList[vertCount - 10].uv0) / 2f;

        var vert = vertexList[vertCount - 12];
        v1.x = min_x;
        v1.y = max_y;
        v1.z = vertexList[0].position.z - 0.001f;
        vert.position = v1;
        // Each UV is pulled 19/20 of the way toward the UV centre. For example, uv (0, 0) with
        // centre (0.5, 0.5) becomes (0.475, 0.475), so the rectangle samples a small area near the
        // middle of the source texture.
        vert.uv0 = (uvCenter * 19f + vert.uv0) / 20f;
        vert.color = topColor;
        // Slots 0 to 5 become the triangles top-left, top-right, bottom-right and bottom-right,
        // bottom-left, top-left. Top corners take topColor and bottom corners take bottomColor, so
        // the colours blend vertically. v1.y still holds max_y when the top-right vertex is built.
        vertexList[0] = vert;

        vert = vertexList[vertCount - 11];
        v1.x = max_x;
        v1.z = vertexList[0].position.z - 0.001f;
        vert.position = v1;
        vert.uv0 = (uvCenter * 19f + vert.uv0) / 20f;
        vert.color = topColor;
        vertexList[1] = vert;

        vert = vertexList[vertCount - 10];
        v1.x = max_x;
        v1.y = min_y;
        v1.z = vertexList[0].position.z - 0.001f;
        vert.position = v1;
        vert.uv0 = (uvCenter * 19f + vert.uv0) / 20f;
        vert.color = bottomColor;
        vertexList[2] = vert;
        vertexList[3] = vert;

        vert = vertexList[vertCount - 8];
        v1.x = min_x;
        v1.y = min_y;
        v1.z = vertexList[0].position.z - 0.001f;
        vert.position = v1;
        vert.uv0 = (uvCenter * 19f + vert.uv0) / 20f;
        vert.color = bottomColor;
        vertexList[4] = vert;

        vert = vertexList[vertCount - 7];
        v1.x = min_x;
        v1.y = max_y;
        v1.z = vertexList[0].position.z - 0.001f;
        vert.position = v1;
        vert.uv0 = (uvCenter * 19f + vert.uv0) / 20f;
        vert.color = topColor;
        vertexList[5] = vert;
    }
} 
