using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's Facebook profile view: the access token's text and the profile picture that MyFBConsole fills in.
/// </summary>
public class MyFbManager : MonoBehaviour
{
    public static MyFbManager intance;
    public Text token;
    public Image userPic;

    void Awake()
    {
        intance = this;
    }
}
