/*
 * Keeps the skinned mesh's bounds refreshed. Update recalculates them every frame. Start also
 * launches a loop that repeats this every half second, on Unity's coroutine scheduler or on MEC,
 * depending on a shared switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalReCalculator : MonoBehaviour
{
    void Start()
    {
        // SwitchingCoroutine.instance must already exist when Start runs; the scheduler is chosen
        // only once.
        if (!SwitchingCoroutine.instance.Switch_To_MEC)
            StartCoroutine(normalReCalculate());
        else
            MEC.Timing.RunCoroutine(_normalReCalculate().CancelWith(this.gameObject));
    }

    public IEnumerator normalReCalculate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            Mesh mesh = this.GetComponent<SkinnedMeshRenderer>().sharedMesh;

            mesh.RecalculateBounds();
            // Assigns the same mesh back to the renderer, then recalculates bounds through the
            // renderer's reference.
            this.GetComponent<SkinnedMeshRenderer>().sharedMesh = mesh;
            this.GetComponent<SkinnedMeshRenderer>().sharedMesh.RecalculateBounds();


        }
    }

    public IEnumerator<float> _normalReCalculate()
    {
        while (true)
        {
            yield return MEC.Timing.WaitForSeconds(0.5f);
            Mesh mesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;

            mesh.RecalculateBounds();
            GetComponent<SkinnedMeshRenderer>().sharedMesh = mesh;
            GetComponent<SkinnedMeshRenderer>().sharedMesh.RecalculateBounds();
        }
    }

    void Update()
    {
        Mesh mesh = this.GetComponent<SkinnedMeshRenderer>().sharedMesh;

        mesh.RecalculateBounds();
        this.GetComponent<SkinnedMeshRenderer>().sharedMesh = mesh;
        this.GetComponent<SkinnedMeshRenderer>().sharedMesh.RecalculateBounds();

    }


}
