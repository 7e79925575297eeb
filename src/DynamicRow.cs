/*
 * Component grouping references to a text, image, filter and button row.
 */
using UnityEngine;

public class DynamicRow:MonoBehaviour
{
    public TextRow textRow;
    public ImageRow imageRow;
    public FilterRow filterRow;
    public ButtonRow buttonRow;
}
