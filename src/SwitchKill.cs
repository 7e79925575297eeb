/*
 * Declares only state: a static instance slot and static flags that any script can read, plus
 * inspector-assigned object references and two private values that nothing in the class reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
public class SwitchKill : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class assigns instance, so it stays null unless other code sets it.
    /// </summary>
    public static SwitchKill instance;
    public static bool isInternetAvailable, IsNcAdsAvailable;
    private string android_id;
    public GameObject NCadsEventHandler, NSDK;
    public static bool IsAdShowing;
    private float timeOut = 3f;
}
