/*
 * Runs a step-by-step tutorial when GameManager's selectedMode is 1. Every button's EventTrigger
 * starts disabled, and two seconds after each step one button is enabled with its popup placed
 * beside it. Clicking it calls onButtonUp, which hides the popup, turns off that button's own
 * persistent click callback and schedules the next step. The buttons and tutPopups arrays are
 * matched by index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class tutorial : MonoBehaviour
{
	public GameObject[] buttons;
	public GameObject[] tutPopups;
	/// <summary>
	/// Index of the current step, used for both buttons and tutPopups.
	/// </summary>
	int count = 0;
	bool isPopupShown;

	// Use this for initialization
	void Start ()
	{
		if (GameManager.Instance.selectedMode == 1)
		{
			disableAllButtons ();
			StartCoroutine (showNextButton ());
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	IEnumerator showNextButton ()
	{
		if (GameManager.Instance.selectedMode == 1)
		{
		
			yield return new WaitForSeconds (2);
			if (count < buttons.Length) {
				buttons [count].GetComponent<EventTrigger> ().enabled = true;
				tutPopups [count].SetActive (true);
				// The popup is reparented first and then zeroed, so its position is relative to
				// the button. The RectTransform line then shifts it 80 units left.
				tutPopups [count].transform.parent = buttons [count].transform;
				tutPopups [count].transform.localPosition = new Vector3 (0, 0, 0);
				tutPopups [count].GetComponent<RectTransform> ().localPosition = new Vector3 (-80, 0, 0);
				isPopupShown = true;
			}
		}
	}


	void disableAllButtons ()
	{
		if (GameManager.Instance.selectedMode == 1)
		{
			for (int i = 0; i < buttons.Length; i++) {
				if (buttons [i] != null)
					buttons [i].GetComponent<EventTrigger> ().enabled = false;
			}
		}
	}

	public void onButtonUp ()
	{
		// Only the first call in a step hides the popup, but count still advances while it is
		// below buttons.Length.
		if (isPopupShown) {
			
			isPopupShown = false;
			SetEventTriggerState (buttons [count].gameObject.GetComponent<EventTrigger> (), EventTriggerType.PointerClick, "onButtonUp", UnityEventCallState.Off);
			tutPopups [count].SetActive (false);
		}
		if (count < buttons.Length) {
			count++;
			StartCoroutine (showNextButton ());
		}
	}

	void SetEventTriggerState (EventTrigger ET, EventTriggerType ETType, string MethodName, UnityEventCallState NewState)
	{
		for (int i = 0; i < ET.triggers.Count; i++) {
			EventTrigger.Entry Triggers = ET.triggers [i];

			Debug.Log ("    Triggers[i] " + Triggers);
			Debug.Log ("    eventID " + Triggers.eventID);

			EventTrigger.TriggerEvent Callbacks = Triggers.callback;

			Debug.Log ("    callback " + Callbacks);

			for (int n = 0; n < Callbacks.GetPersistentEventCount (); n++) {
				Debug.Log ("        " + Callbacks.GetPersistentMethodName (n) + " " + Callbacks.GetPersistentTarget (n) + " " + Triggers.eventID);
				// Only persistent listeners are checked here. Both the method name and the event
				// type must match, for example "onButtonUp" on PointerClick.
				if (Callbacks.GetPersistentMethodName (n) == MethodName && Triggers.eventID == ETType) {
					Debug.Log ("Set State to " + NewState);
					Callbacks.SetPersistentListenerState (n, NewState);
				}
			}
		}
	}

}
