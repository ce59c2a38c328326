using UnityEngine;

public class CheckLanding : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		Debug.Log ("object name" + col.gameObject.name);

		// Only touches on an object whose name contains "Road" count, and only while the level is
		// still running.
		if (GameManager.Instance.isGameCompleted == false && GameManager.Instance.isGameOver == false && col.gameObject.name.Contains ("Road")) {			
			Debug.Log("Land Here");
			GameManager.Instance.isGameCompleted = true;
		}
	}

}
