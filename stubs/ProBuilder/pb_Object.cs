// Stand-in for ProBuilder's mesh component: nothing is drawn here, so Verify has no mesh to rebuild.
using UnityEngine;

public class pb_Object : MonoBehaviour
{
    public void Verify() { }
}
