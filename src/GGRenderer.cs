/*
 * Stores a default texture, unit id and material; its three methods have no statements.
 */
using UnityEngine;

public class GGRenderer : MonoBehaviour
{
    public Texture2D defaultTexture;
    public string unitId;

    public Material thisMaterial;

    void Start()
    {

    }

    void Update()
    {
    }

    void OnDestroy()
    {
    }

}
