/*
 * Surrounds this UI element with four flat-coloured quads covering the space between its own
 * rectangle and the bigger outer rect. ModifyMesh skips all work while stopProcesing is true.
 * Otherwise it calls OnEnable to refresh inner and the bands in r, then rectToArrays to build the
 * quads, and appends the result to the VertexHelper. Vertices take colour col and UVs from 0 to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HoledSprite2 : BaseMeshEffect
{
    public Rect[] r = new Rect[4];

    public Rect outer;

    public Rect inner;

    public int[] trianglesArr;

    public Color col;

    public Vector3[] verts;

    public Vector2[] uv;

    private List<int> triangles = new List<int>();

    private List<UIVertex> uiVert = new List<UIVertex>();

    public bool stopProcesing;

    protected HoledSprite2()
    {
    }

    /// <summary>
    /// Inner spans corner 0 (bottom-left) to corner 2 (top-right) of the RectTransform in local
    /// space. The bands sit above, below, left and right of it. For example, with outer (0,0,50,50)
    /// and inner (10,10)-(40,40) you get r[0]=(0,40,50,10), r[1]=(0,0,50,10), r[2]=(0,10,10,30) and
    /// r[3]=(40,10,10,30).
    /// </summary>
    public new void OnEnable()
    {
        Image component = GetComponent<Image>();
        RectTransform component2 = GetComponent<RectTransform>();
        Vector3[] array = new Vector3[4];
        component2.GetLocalCorners(array);
        inner = Rect.MinMaxRect(array[0].x, array[0].y, array[2].x, array[2].y);
        r[0] = new Rect(outer.x, inner.yMax, outer.width, outer.yMax - inner.yMax);
        r[1] = new Rect(outer.x, outer.y, outer.width, inner.y - outer.y);
        r[2] = new Rect(outer.x, inner.y, inner.x - outer.x, inner.height);
        r[3] = new Rect(inner.xMax, inner.y, outer.xMax - inner.xMax, inner.height);
    }

    /// <summary>
    /// Each rect adds four vertices and six indices, with num stepping by 4 so that quad i indexes
    /// vertices 4i to 4i+3. Vertex order runs bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    public void rectToArrays(Rect[] r)
    {
        triangles.Clear();
        uiVert.Clear();
        int num = 0;
        for (int i = 0; i < r.Length; i++)
        {
            triangles.Add(num);
            triangles.Add(1 + num);
            triangles.Add(2 + num);
            triangles.Add(2 + num);
            triangles.Add(3 + num);
            triangles.Add(num);
            num += 4;
            UIVertex item = default(UIVertex);
            UIVertex item2 = default(UIVertex);
            UIVertex item3 = default(UIVertex);
            UIVertex item4 = default(UIVertex);
            item.position = r[i].position;
            item2.position = new Vector2(r[i].x, r[i].yMax);
            item3.position = r[i].max;
            item4.position = new Vector2(r[i].xMax, r[i].y);
            item.color = col;
            item2.color = col;
            item3.color = col;
            item4.color = col;
            item.uv0 = Vector2.zero;
            item2.uv0 = Vector2.up;
            item3.uv0 = new Vector2(1f, 1f);
            item4.uv0 = Vector2.right;
            uiVert.Add(item);
            uiVert.Add(item2);
            uiVert.Add(item3);
            uiVert.Add(item4);
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        // When stopProcesing is set, nothing is added for this mesh.
        if (!stopProcesing)
        {
            OnEnable();
            rectToArrays(r);
            // This rewrites the first quad's indices with the values they already hold.
            triangles[0] = 0;
            triangles[1] = 1;
            triangles[2] = 2;
            triangles[3] = 2;
            triangles[4] = 3;
            triangles[5] = 0;
            vh.AddUIVertexStream(uiVert, triangles);
        }
    }
}
