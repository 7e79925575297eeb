using UnityEngine;

public class DontDestroy : MonoBehaviour
{


    // Use this for initialization
    void Awake()
    {
                // Both the GameObject and this component are kept across scene loads.
                DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(this);
    }

}


public class DriveBounceTransform : MonoBehaviour
{
    public static DriveBounceTransform instance;
    
    
    // Use this for initialization
    void Awake()
    {
        // A later Awake overwrites the shared instance.
        instance = this;        
    }


        
}
