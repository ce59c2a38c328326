using UnityEngine;

/// <summary>
/// Check rings crossing.
/// </summary>
public class CheckRingsCrossing : MonoBehaviour
{
	// ensures the ring is counted only once
	private bool isCheck = false;

	void Start ()
	{
	}

	void Update ()
	{
	}

	//just IT is Rings Crossing Check 
	void OnTriggerEnter(Collider col)
	{
		// A trigger can fire again while the ring lingers for half a second before destruction, so
		// the flag keeps the count and sound to one per ring.
		if(!isCheck){
			isCheck = true;
			this.gameObject.GetComponent<AudioSource>().Play();
			GameManager.Instance.ringsCount+=1;
			Debug.Log ("total Rings : " + GameManager.Instance.ringsCount);
			// The first child must carry the minimap marker; it is removed at once so the minimap
			// clears before the ring itself goes.
			transform.GetChild (0).GetComponent<bl_MiniMapItem> ().DestroyItem (true);
			Debug.Log ("cleared");
			Destroy(gameObject,0.5f);
		}
	}

}
