/*
 * On Awake, walks this transform and every descendant depth-first, calling Verify on each
 * pb_Object component found.
 */
using UnityEngine;

public class RebuildMeshOnWake : MonoBehaviour
{
    void Awake()
    {
        ReconstructMeshRecursive(transform);
    }

    void ReconstructMeshRecursive(Transform t)
    {
        if (t.GetComponent<pb_Object>())
            t.GetComponent<pb_Object>().Verify();

        foreach (Transform t2 in t)
            ReconstructMeshRecursive(t2);
    }
}
