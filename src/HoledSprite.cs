/*
 * Draws a frame of four solid quads around this UI element's rectangle, filling the gap between it
 * and the larger outer rect. On each mesh rebuild, unless stopProcesing is set, ModifyMesh
 * recomputes inner and the four band rects through OnEnable, turns them into vertices and indices
 * with rectToArrays, and appends them to the VertexHelper. Each quad gets colour col and UVs
 * spanning 0 to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HoledSprite : BaseMeshEffect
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

    protected HoledSprite()
    {
    }

    /// <summary>
    /// Inner is the RectTransform's local corners, with corner 0 bottom-left and corner 2
    /// top-right. The bands are top, bottom, left and right. With outer (0,0,100,100) and inner
    /// (20,20)-(80,80), r[0]=(0,80,100,20), r[1]=(0,0,100,20), r[2]=(0,20,20,60) and
    /// r[3]=(80,20,20,60). If inner is not inside outer, a band gets a negative width or height.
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
    /// Quad i uses vertices 4i to 4i+3 in the order bottom-left, top-left, top-right, bottom-right,
    /// split into triangles (0,1,2) and (2,3,0). Both lists are cleared first, so each call
    /// replaces the previous result.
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
        // OnEnable runs first so that the bands follow the current size of the RectTransform.
        if (!stopProcesing)
        {
            OnEnable();
            rectToArrays(r);
            // These are the same six indices the first loop pass already produced for quad 0.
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
