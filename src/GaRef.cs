/*
 * Component whose Awake, Start and Update contain no statements.
 */
using UnityEngine;

public class GaRef : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
