using UnityEngine;

/// <summary>
/// Steps a horizontal list one card at a time: each step moves the content by the offset given and
/// keeps the index of the card in view, so it never steps past the first or the last card.
/// </summary>
public class SnapScrolling : MonoBehaviour
{
    public RectTransform content;
    public int selectedIndex;

    int activeCount()
    {
        int count = 0;
        for (int i = 0; i < content.childCount; i++)
        {
            if (content.GetChild(i).gameObject.activeSelf)
                count++;
        }
        return count;
    }

    public void nextElement(float offset)
    {
        if (selectedIndex >= activeCount() - 1)
            return;
        selectedIndex++;
        content.anchoredPosition = content.anchoredPosition + new Vector2(offset, 0f);
    }

    public void previousElement(float offset)
    {
        if (selectedIndex <= 0)
            return;
        selectedIndex--;
        content.anchoredPosition = content.anchoredPosition + new Vector2(offset, 0f);
    }
}
