/*
 * A data-only component with a color, a CC reference and a float property.
 */
using UnityEngine;

public class ffff : MonoBehaviour
{
    public Color g;

    public CC s;


    public float s44{
        get;
        set;
        
    }
}

public class CC{

    enum s{
        dvdf,vfdf

    }
}
