/*
 * Binds each button in the row to one click listener, matching them by index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonRow : MonoBehaviour {

	public Button [] buttons;

	public void setListeners(params UnityAction[] listeners)
	{
        // Needs at least buttons.Length listeners; any extra listeners are ignored.
        for (int i = 0; i < buttons.Length; i++)
        {
			buttons[i].onClick.RemoveAllListeners();
			buttons[i].onClick.AddListener(listeners[i]);
        }
	}
}
