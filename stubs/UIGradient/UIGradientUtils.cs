// Stand-in for the UI gradient helpers (UIGradientUtils) that UITextGradient calls: the gradient's direction, a 2x3 matrix that
// maps a point of a rect to the gradient's own axes (x along the direction, y across it, both 0..1 over the rect), and the
// corners of a quad in the UI's vertex order.
using UnityEngine;

public static class UIGradientUtils
{
    public struct Matrix2x3
    {
        public float m00, m01, m02, m10, m11, m12;

        public Matrix2x3(float m00, float m01, float m02, float m10, float m11, float m12)
        {
            this.m00 = m00; this.m01 = m01; this.m02 = m02; this.m10 = m10; this.m11 = m11; this.m12 = m12;
        }

        public static Vector2 operator *(Matrix2x3 m, Vector2 v)
        {
            return new Vector2(m.m00 * v.x + m.m01 * v.y + m.m02, m.m10 * v.x + m.m11 * v.y + m.m12);
        }
    }

    // Top-left, top-right, bottom-right, bottom-left of a unit quad.
    public static readonly Vector2[] VerticePositions = { new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f), new Vector2(0f, 0f) };

    public static Vector2 RotationDir(float angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
    }

    // Angle 0 gives a gradient from the bottom (y 0) to the top (y 1) of the rect.
    public static Matrix2x3 LocalPositionMatrix(Rect rect, Vector2 dir)
    {
        Vector2 across = new Vector2(-dir.y, dir.x);
        Vector2 min = rect.min, max = rect.max;
        Vector2[] corners = { min, new Vector2(max.x, min.y), max, new Vector2(min.x, max.y) };
        float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
        foreach (var c in corners)
        {
            float x = Vector2.Dot(c, dir), y = Vector2.Dot(c, across);
            minX = Mathf.Min(minX, x); maxX = Mathf.Max(maxX, x);
            minY = Mathf.Min(minY, y); maxY = Mathf.Max(maxY, y);
        }
        float sx = maxX > minX ? 1f / (maxX - minX) : 0f, sy = maxY > minY ? 1f / (maxY - minY) : 0f;
        return new Matrix2x3(dir.x * sx, dir.y * sx, -minX * sx, across.x * sy, across.y * sy, -minY * sy);
    }
}
