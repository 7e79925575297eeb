using System.Dynamic;
using UnityEngine;

/// <summary>
/// Empty behaviour with no state yet.
/// </summary>
public class PointTableHandler : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
