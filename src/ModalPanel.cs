using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The one modal dialog of a scene: an alert with one button, a choice with two, or a toast with a
/// title and one button. Each button runs its caller's action and closes the panel.
/// </summary>
public class ModalPanel : MonoBehaviour
{
    static ModalPanel modalPanel;

    public GameObject modalPanelObject;
    public Text title;
    public Text question;
    public Button yesButton;
    public Button noButton;
    public Button cancelButton;
    public Text yesButtonText;
    public Text noButtonText;
    public Text cancelButtonText;

    /// <summary>
    /// The scene's panel (it stays active while its dialog object is hidden).
    /// </summary>
    public static ModalPanel Instance()
    {
        if (!modalPanel)
        {
            modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
            if (!modalPanel)
            {
                Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
            }
        }
        return modalPanel;
    }

    void Awake()
    {
        modalPanel = this;
        modalPanelObject.SetActive(false);
    }

    void open(string titleText, string message)
    {
        modalPanelObject.SetActive(true);
        title.text = titleText;
        title.gameObject.SetActive(titleText.Length > 0);
        question.text = message;
        yesButton.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        MyDebug._log("ModalPanel: ", titleText, " ", message);
    }

    void setButton(Button button, Text label, UnityAction action, string text)
    {
        button.onClick.RemoveAllListeners();
        if (action != null)
        {
            button.onClick.AddListener(action);
        }
        button.onClick.AddListener(ClosePanel);
        label.text = text;
        button.gameObject.SetActive(true);
    }

    public void Alert(string message, UnityAction okEvent, string okText = "OK")
    {
        Alert("", message, okEvent, okText);
    }

    public void Alert(string titleText, string message, UnityAction okEvent, string okText = "OK")
    {
        open(titleText, message);
        setButton(yesButton, yesButtonText, okEvent, okText);
    }

    /// <summary>
    /// An alert whose title line can be left out.
    /// </summary>
    public void Alert(bool showTitle, string titleText, string message, UnityAction okEvent, string okText = "OK")
    {
        Alert(showTitle ? titleText : "", message, okEvent, okText);
    }

    /// <summary>
    /// An alert with an OK and a cancel button.
    /// </summary>
    public void Alert(string message, UnityAction okEvent, UnityAction cancelEvent, string okText = "OK", string cancelText = "CANCEL")
    {
        open("", message);
        setButton(yesButton, yesButtonText, okEvent, okText);
        setButton(cancelButton, cancelButtonText, cancelEvent, cancelText);
    }

    public void Choice(string message, UnityAction yesEvent, UnityAction noEvent, string yesText = "YES", string noText = "NO")
    {
        Choice(message, "", yesEvent, noEvent, yesText, noText);
    }

    public void Choice(string message, string titleText, UnityAction yesEvent, UnityAction noEvent, string yesText = "YES", string noText = "NO")
    {
        open(titleText, message);
        setButton(yesButton, yesButtonText, yesEvent, yesText);
        setButton(noButton, noButtonText, noEvent, noText);
    }

    /// <summary>
    /// A choice with a third button that leaves without choosing (its own action, then the panel closes).
    /// </summary>
    public void Choice(string message, UnityAction yesEvent, UnityAction noEvent, UnityAction cancelEvent, string yesText = "YES", string noText = "NO", string cancelText = "CANCEL")
    {
        Choice(message, "", yesEvent, noEvent, yesText, noText);
        setButton(cancelButton, cancelButtonText, cancelEvent, cancelText);
    }

    public void Toast(string titleText, string message, UnityAction okEvent, string okText = "OK")
    {
        Alert(titleText, message, okEvent, okText);
    }

    public void ClosePanel()
    {
        modalPanelObject.SetActive(false);
    }
}
