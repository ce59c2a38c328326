using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float time;
	// Use this for initialization
	void Start ()
	{
		// Spins the object twice around y every time seconds, looping for ever.
		iTween.RotateBy(gameObject, iTween.Hash ("y",2,"time",time,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
	}

	// Update is called once per frame
	void Update () {
	
	}
}
