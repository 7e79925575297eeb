/*
 * Stores a default texture and unit id; its three methods have no statements.
 */
using UnityEngine;
using UnityEngine.UI;

public class GGFloatCustomRenderer : MonoBehaviour
{
    RawImage rawImage;
    public Texture defaultTexture;
    public string unitId;

    void Start()
    {

    }

    public void onClickFloatAd()
    {
    }

    void OnDestroy()
    {

    }

}
