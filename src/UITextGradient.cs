using System;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Text Gradient")]
public class UITextGradient : BaseMeshEffect
{
    [Range(-180, 180)]
    public float m_angle = 0;
    public Color m_color1 = Color.white;
    public Color m_color2 = Color.white;

    /// <summary>
    /// Multiplies the existing vertex colours, so the text colour tints the gradient.
    /// </summary>
    public override void ModifyMesh(VertexHelper vh)
    {
        if (enabled)
        {
            var rectTransform = graphic.rectTransform;
            var rect = rectTransform.rect;
            var dir = UIGradientUtils.RotationDir(m_angle);
 
            // Unit rect, not the text rect, so each glyph quad gets the whole gradient.
            var localPositionMatrix = UIGradientUtils.LocalPositionMatrix(new Rect(0, 0, 1, 1), dir);

            var vertex = default(UIVertex);
            for (var i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref vertex, i);
                // Assumes four vertices per quad, each reusing the same corner positions.
                var position = UIGradientUtils.VerticePositions[i % 4];
                var localPosition = localPositionMatrix * position;
                // y of 0 gives m_color2, 1 gives m_color1, and 0.5 an even mix.
                vertex.color *= Color.Lerp(m_color2, m_color1, localPosition.y);
                vh.SetUIVertex(vertex, i);
            }
        }
    }
}

public static class RendererExtensions
{
    private static int CountCornersVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height); // Screen space bounds (assumes camera renders across the entire screen)
        Vector3[] objectCorners = new Vector3[4];
        rectTransform.GetWorldCorners(objectCorners);

        int visibleCorners = 0;
        Vector3 tempScreenSpaceCorner; // Cached
        for (var i = 0; i < objectCorners.Length; i++) // For each corner in rectTransform
        {
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]); // Transform world space position of corner to screen space
            // Rect.Contains excludes the right and top edges.
            if (screenBounds.Contains(tempScreenSpaceCorner)) // If the corner is inside the screen
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }

    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return CountCornersVisibleFrom(rectTransform, camera) == 4; // True if all 4 corners are visible
    }

    /// <summary>
    /// An element wider than the screen with every corner outside counts as not visible.
    /// </summary>
    public static bool IsVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return CountCornersVisibleFrom(rectTransform, camera) > 0; // True if any corners are visible
    }
}
