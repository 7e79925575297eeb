/*
 * Static helpers show modal popups when there is no connection, no response or an error, then
 * either retry an action or send the user back. Two static counters are shared by every caller.
 * Each one limits how many times its popup offers a retry. It starts at 3, drops by one when the
 * user picks retry, and goes back to 3 when the user cancels or confirms the final alert. The
 * connection counter also resets whenever the connectivity check passes.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class NoInternetHandler : MonoBehaviour
{
    public static int retryCounter = 3;
    public static int responseRetry = 3;
    
    public static void NoInternetHandlerChoice(UnityAction retryAPIHandler, UnityAction retryHandler, UnityAction sendToPreviousScreenMethod, string modalPopupTitle, string modalPopupMessage, bool showLoadingScreen = false , bool isECLMode=false) {
        if (!isInternetActive())
        {
            // With the counter at 3, three offline attempts get a RETRY/CANCEL choice; on the
            // fourth the counter is 0 and only an OK alert is shown.
            if (retryCounter > 0)
            {
                ModalPanel.Instance().Choice(modalPopupMessage, modalPopupTitle,
                   // Yes, retry after the loading screen
                   delegate {
                       // Retry hands retryHandler, not retryAPIHandler, to the loading screen and
                       // spends one attempt.
                       PvpLoadingScreen.instance.Show(1f , retryHandler);
                       retryCounter--;
                   },
                   // No, CANCEL THE ACTION
                   delegate {
                       retryCounter = 3;
                       sendToPreviousScreenMethod();
                   }, "RETRY", "CANCEL");
            }
            else
            {

                ModalPanel.Instance().Alert(false, modalPopupTitle, modalPopupMessage,
                   delegate {
                       retryCounter = 3;
                       sendToPreviousScreenMethod();
                   }, "OK");
            }
        }
        else
        {
            // Being online resets the budget, so later offline failures get the full three retries
            // again.
            retryCounter = 3;
            if (showLoadingScreen)
            {
                PvpLoadingScreen.instance.Show();
            }
            retryAPIHandler();
        }
    }
    static void RetryAction (UnityAction retryAction)
    {
        Debug.LogError("RetryAction=======================");
    }

    static void retry(UnityAction tryThis)
    {
       tryThis();
    }
    public static bool isInternetActive()
    {
        // isPingAvailable always returns true, so the result depends only on Unity's reachability
        // flag.
        if (Application.internetReachability == NetworkReachability.NotReachable || !isPingAvailable())
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public static bool isPingAvailable()
    {
        return true;
    }
    public static void NoInternetHandlerToast(string toastMessage)
    {
        // The toast text is shown in upper case.
        NotificationMessage.nm.ComeAndShow(toastMessage.ToUpper());
    }
    public static void NoResponseHandler(UnityAction retryApiAgain, UnityAction sendToPreviousScreenMethod, string modalPopupTitle, string modalPopupMessage)
    {
        // Both loading screens are hidden before the popup; the ECL one is checked for null first.
        PvpLoadingScreen.instance.Hide();
        if (ECLLoadingScreen.instance != null) {
            ECLLoadingScreen.instance.Hide();
        }
        
        print("responseRetry::::::::::::::::::" + responseRetry);
        // Same scheme as the connection counter, except retryApiAgain runs before the decrement
        // and nothing resets this counter on success.
        if (responseRetry>0)
        {
            ModalPanel.Instance().Choice(modalPopupMessage, modalPopupTitle,
               // Yes, Retry API
               delegate {
                   retryApiAgain();
                   responseRetry--;
                   
               },
               // No, Leave API and SendToPrevious Screen
               delegate {
                   sendToPreviousScreenMethod();
                   responseRetry = 3;
               }, "RETRY", "OK");
        }
        else
        {
            ModalPanel.Instance().Alert(false, modalPopupTitle, modalPopupMessage,
              delegate {
                  responseRetry = 3;
                  sendToPreviousScreenMethod();
                 
              }, "OK");
        }
    }
    public static void ErrorHandler (UnityAction sendToPreviousScreenMethod, string modalPopupTitle, string modalPopupMessage)
    {
        // No retry is offered and neither counter changes; confirming navigates back and hides the
        // loading screen.
        ModalPanel.Instance().Alert(false, modalPopupTitle, modalPopupMessage,
              delegate {
                  sendToPreviousScreenMethod();
                  PvpLoadingScreen.instance.Hide();
              }, "OK");
    }

}
