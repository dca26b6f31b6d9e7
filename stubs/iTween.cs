// Stand-in for the iTween tween library: MoveTo moves an object in a straight line over "time"
// seconds through the frame loop, and CameraFadeTo keeps the screen's fade level (0 clear,
// 1 black), changing over its time. Nothing is drawn.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float start, time;
	static float fadeFrom, fadeTo, fadeStart, fadeTime;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween> ();
		tween.from = tween.to = target.transform.position;
		if (args.ContainsKey ("x"))
			tween.to.x = Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y"))
			tween.to.y = Convert.ToSingle (args ["y"]);
		if (args.ContainsKey ("z"))
			tween.to.z = Convert.ToSingle (args ["z"]);
		tween.start = Time.time;
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1;
	}

	void Update ()
	{
		float done = Progress (start, time);
		transform.position = from + (to - from) * done;
		if (done >= 1)
			enabled = false;
	}

	static float Progress (float start, float time) => time <= 0 ? 1 : Math.Min (1, (Time.time - start) / time);

	public static void CameraFadeAdd () { }

	public static void CameraFadeTo (float amount, float time)
	{
		fadeFrom = cameraFade;
		fadeTo = amount;
		fadeStart = Time.time;
		fadeTime = time;
	}

	public static float cameraFade => fadeFrom + (fadeTo - fadeFrom) * Progress (fadeStart, fadeTime);
}
