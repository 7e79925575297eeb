/*
 * Holds a FloatUnit string; its lifecycle methods contain no statements.
 */
using UnityEngine;

public class FloatUnitLoader : MonoBehaviour
{
    public string FloatUnit;

    void Awake()
    {

    }

    void Start()
    {

    }

    void OnDestroy()
    {

    }

}
