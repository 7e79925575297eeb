using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.SceneManagement;

#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class iOSReviewRequest : MonoBehaviour
{
    public static void Request()
    {
#if UNITY_IOS && !UNITY_EDITOR
        // Rate us
        Device.RequestStoreReview();
#endif
    }
}
