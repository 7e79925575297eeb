using UnityEngine;

/// <summary>
/// Start has no body, so this component does nothing.
/// </summary>
public class A : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
