using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Brings a horizontal list back to its first card, with no scroll speed left over.
/// </summary>
public class ScrollAutoAdjust : MonoBehaviour
{
    public ScrollRect scrollRect;

    public void ResetScroll()
    {
        scrollRect.velocity = Vector2.zero;
        scrollRect.horizontalNormalizedPosition = 0f;
    }
}
