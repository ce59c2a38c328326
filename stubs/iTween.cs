// Stand-in for the iTween animation plug-in: a component on the target that tweens its scale,
// position or rotation over game time, once, in a loop or ping-pong; every ease is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { linear }

	Hashtable args;
	string property;
	Vector3 from, to;
	float startTime, duration;
	LoopType loopType;

	//keys are read case-insensitively
	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, args, "scale", target.transform.localScale, Axes (args, target.transform.localScale));
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		// MoveTo reads only the position key, where iTween also takes x, y and z amounts.
		Launch (target, args, "position", target.transform.position, (Vector3)args ["position"]);
	}

	//amounts are in whole turns
	public static void RotateBy (GameObject target, Hashtable args)
	{
		var rotation = target.transform.localEulerAngles;
		Launch (target, args, "rotation", rotation, rotation + Axes (args, new Vector3 ()) * 360);
	}

	//shakes the scale by the amounts and returns to it
	public static void PunchScale (GameObject target, Hashtable args)
	{
		Launch (target, args, "punch", target.transform.localScale, Axes (args, new Vector3 ()));
	}

	static Vector3 Axes (Hashtable args, Vector3 values)
	{
		return new Vector3 (Value (args, "x", values.x), Value (args, "y", values.y), Value (args, "z", values.z));
	}

	static float Value (Hashtable args, string key, float defaultValue)
	{
		return args.Contains (key) ? Convert.ToSingle (args [key]) : defaultValue;
	}

	static void Launch (GameObject target, Hashtable args, string property, Vector3 from, Vector3 to)
	{
		var tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.property = property;
		tween.from = from;
		tween.to = to;
		tween.startTime = Time.time;
		// Keys such as delay and easetype are ignored here, while iTween waits out the delay and
		// follows the ease curve.
		tween.loopType = args.Contains ("looptype") ? (LoopType)args ["looptype"] : LoopType.none;
		var distance = to - from;
		tween.duration = args.Contains ("speed") ? (float)Math.Sqrt (distance.x * distance.x + distance.y * distance.y + distance.z * distance.z) / Value (args, "speed", 1) : Value (args, "time", 1);
	}

	void Update ()
	{
		float percentage = (Time.time - startTime) / Math.Max (duration, 0.001f);
		bool complete = loopType == LoopType.none && percentage >= 1;
		if (loopType == LoopType.loop)
			percentage %= 1;
		if (loopType == LoopType.pingPong)
			percentage = 1 - Math.Abs (percentage % 2 - 1);
		percentage = Math.Min (percentage, 1);
		var value = property == "punch" ? from + to * ((float)Math.Sin (percentage * Math.PI * 4) * (1 - percentage)) : from + (to - from) * percentage;
		if (property == "position")
			transform.position = value;
		else if (property == "rotation")
			transform.localEulerAngles = value;
		else
			transform.localScale = value;
		if (complete) {
			Destroy (this);
			if (args.Contains ("oncomplete"))
				((GameObject)(args ["oncompletetarget"] ?? gameObject)).SendMessage ((string)args ["oncomplete"]);
		}
	}
}
