/*
 * Stores a default texture, unit id and two menu button references; its three methods have no
 * statements.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGGCustomRenderer : MonoBehaviour
{
    RawImage rawImage;
    public Texture defaultTexture;
    public string unitId;
    public GameObject quickMatchBtn;
    public GameObject testMatchBtn;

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
