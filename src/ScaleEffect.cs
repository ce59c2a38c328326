/*
 * Pulses this object's scale on the named axis toward scaleVal and back, looping without end.
 */
using UnityEngine;

public class ScaleEffect : MonoBehaviour
{
	public string axis;
	public float scaleVal;
	// Use this for initialization
	void Start ()
	{
		iTween.ScaleTo(gameObject, iTween.Hash(axis, scaleVal, "loopType", iTween.LoopType.pingPong, "speed", 0.1f, "easeType", iTween.EaseType.linear));
	}
}
