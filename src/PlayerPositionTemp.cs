using UnityEngine;

/// <summary>
/// Start is empty, so this component adds no behaviour.
/// </summary>
public class PlayerPositionTemp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }


}
