/*
 * Shows or hides every child of this object as the Play Services login state changes, and fills
 * the profile picture and user name after login. Start subscribes to the login and logout events,
 * and OnDestroy unsubscribes. OnEnable replays the current state, so a menu enabled later matches
 * the login state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MenuProfile : MonoBehaviour
{
    public Image Img_User;
    public TextMeshProUGUI Txt_Name;
    /// <summary>
    /// Static, so the value is shared by every MenuProfile and kept across disable and enable; it
    /// starts false, so the first enable hides the children.
    /// </summary>
    static bool loggedIn;
    // Start is called before the first frame update
    public void Start()
    {
        PlayServicesScript.instance.OnLogin += Instance_OnLogin;
        PlayServicesScript.instance.OnLogout += Instance_OnLogout;
    }

    private void OnDestroy()
    {
        // Checks the instance first, because it may already be gone when this object is destroyed.
        if (PlayServicesScript.instance != null)
        {
            PlayServicesScript.instance.OnLogin -= Instance_OnLogin;
            PlayServicesScript.instance.OnLogout -= Instance_OnLogout;
        }
    }

    private void Instance_OnLogout()
    {
        Debug.Log("ON LOGOUT++++++++");
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.Hide();
        }

        loggedIn = false;
    }

    private void Instance_OnLogin()
    {

        StartCoroutine(ShowProfile());
        // Set at once, while the children stay hidden until the coroutine's half-second wait ends.
        loggedIn = true;
        Debug.Log("ON LOGIN************************");
    }
    IEnumerator ShowProfile()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.Show();
        }
        Img_User.sprite = PvPManager.instance.userProfilePic;
        Txt_Name.text = Social.localUser.userName;
    }
    void OnEnable()
    {
        // Unity runs OnEnable before Start, so on the first enable this reads the instance before
        // any event is subscribed.
        if (PlayServicesScript.instance.IsGooglePlayLoggedIn() && loggedIn)
        { 
            Instance_OnLogin();
        }
        else
        {
            Instance_OnLogout();
        }
    }
   
   
}
