/*
 * Captures the current screen as a PNG in the app's persistent data folder and, outside the
 * editor, hands it to Android's share chooser with a subject and message. The component stores
 * itself in the static instance on Awake. Callers go through ShareScreenshot, which writes the
 * file name, subject and message into fields and starts the coroutine unless one is already
 * running. The coroutine reads those fields later, after waits, so they must be set before it
 * starts. Focus changes recorded by OnApplicationFocus decide when the coroutine clears isSharing
 * and allows the next share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NativeScreenshotShare : MonoBehaviour {

    //--------------------------------------------------------------------------------
    //                                                           Variables
    //--------------------------------------------------------------------------------

    public static NativeScreenshotShare instance;

    /// <summary>
    /// Set true at the start of the coroutine and false only at its end, so ShareScreenshot starts
    /// at most one coroutine at a time.
    /// </summary>
    bool    isSharing;
    /// <summary>
    /// Latest focus value Unity reported; the coroutine waits for it to be true before finishing.
    /// </summary>
    bool    isFocus;
    /// <summary>
    /// These three fields are written by ShareScreenshot and read by the coroutine after its waits
    /// rather than passed as arguments.
    /// </summary>
    string shareSubject;
    string shareMessage;
    string screenshotName;
    /// <summary>
    /// Appended to every message on its own line, after a newline.
    /// </summary>
    const string LINK = ("\n" + "Download" + "  https://app.example/download");

    //--------------------------------------------------------------------------------


    //--------------------------------------------------------------------------------
    //                                                           Awake
    //--------------------------------------------------------------------------------

	void Awake()
	{
		// Awake overwrites the static field, so if several of these components wake, the last one
		// is the one reachable through instance.
		instance = this;
	} // Awake()

    //--------------------------------------------------------------------------------


    //--------------------------------------------------------------------------------
    //                                                           OnApplicationFocus
    //--------------------------------------------------------------------------------

	void OnApplicationFocus(bool focus)
	{
		isFocus = focus;
	} // OnApplicationFocus()	

    //--------------------------------------------------------------------------------


    //--------------------------------------------------------------------------------
    //                                                           ShareScreenshot
    //--------------------------------------------------------------------------------

    public void ShareScreenshot(string _shareSubject, string _shareMessage, string _screenshotName)
    {
        // The leading slash lets the name be appended straight to persistentDataPath, e.g.
        // "result.png" becomes persistentDataPath + "/result.png".
        screenshotName = "/" + _screenshotName;
        shareSubject = _shareSubject;
        shareMessage = _shareMessage + LINK;

        Debug.Log("Sharing Screenshot: " + screenshotName + " : " + shareSubject + " : " + shareMessage + " ---");
        Debug.Log("Sharing Screenshot: " + screenshotName + " : " + shareSubject + " : " + shareMessage + " ---");

        // The fields above are updated even when a share is running, so a coroutine still in its
        // half-second wait sends the newer subject and message.
        if (!isSharing)
        {
            Debug.Log("Share Coroutine ");
            StartCoroutine(ShareScreenshotInAndroid());
        }
    } // ShareScreenshot()

    //--------------------------------------------------------------------------------



    //--------------------------------------------------------------------------------
    //                                                           ShareScreenshotInAndroid
    //--------------------------------------------------------------------------------

    public IEnumerator ShareScreenshotInAndroid()
    {
        // Set before the first yield so a second call in the same frame sees it and starts
        // nothing.
        isSharing = true;

        // ReadPixels reads the frame being rendered, so the capture waits until rendering for this
        // frame has finished.
        yield return new WaitForEndOfFrame();
       
        string screenShotPath = Application.persistentDataPath + screenshotName;

        // Full-screen size with no alpha channel, matching the rectangle read below.
        Texture2D bgCapturedTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        bgCapturedTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        bgCapturedTexture.Apply();

        byte[] bytes = bgCapturedTexture.EncodeToPNG();
        // Unity textures are not garbage collected, so the texture is destroyed once its PNG bytes
        // are in hand.
        Destroy(bgCapturedTexture);
        
        // A write failure is only logged; the coroutine continues and still builds the share
        // intent.
        try
        {
            System.IO.File.WriteAllBytes(screenShotPath, bytes);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Can't Write screenshot::::" + e.Message);
        }
        // Half-second pause after writing the file and before the intent is built.
        yield return new WaitForSeconds(0.5f);

        // The Android Java bridge is used only on a device; in the editor the coroutine skips to
        // the focus wait.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            AndroidJavaObject fileObject = uriClass.CallStatic<AndroidJavaObject>("parse", "content://" + screenShotPath);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), fileObject);

            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareSubject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // The intent is wrapped in a chooser with a fixed title, and the chooser is what the
            // current Unity activity starts.
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your match result");
            // Start the activity
            currentActivity.Call("startActivity", chooser);
        }

        //Waiting Till isFocused True
        yield return new WaitUntil(() => isFocus);

        // Reached once isFocus is true, which lets the next ShareScreenshot call start a
        // coroutine.
        isSharing = false;

    } // ShareScreenshotInAndroid() 
}
