// Stand-in for the iTween animation plug-in: a plain stand-in with the calls the scripts make.
// After "delay" seconds a value moves linearly to its target over "time" seconds (time 0 applies
// at once); the easetype is accepted and ignored. Each tween is a component on its target that
// the engine's frame runs and that removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo }

	float begin, time, to;
	float? start;
	Func<float> from;
	Action<float> set;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	static float Number (Hashtable args, string key) => args.ContainsKey (key) ? Convert.ToSingle (args [key]) : 0;

	static void Tween (GameObject target, Hashtable args, float to, Func<float> from, Action<float> set)
	{
		var t = target.AddComponent<iTween> ();
		t.begin = Time.time + Number (args, "delay");
		t.time = Number (args, "time");
		t.to = to;
		t.from = from;
		t.set = set;
		t.Update ();
	}

	void Update ()
	{
		if (start == null && !Application.Due (begin))
			return;
		start ??= from ();
		float f = time <= 0 ? 1 : Math.Min (1, (Time.time - begin) / time);
		set (f >= 1 ? to : start.Value + (to - start.Value) * f);
		if (f >= 1)
			Destroy (this);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		var tr = target.transform;
		Tween (target, args, Number (args, "x"), () => tr.localScale.x, v => tr.localScale.x = v);
		Tween (target, args, Number (args, "y"), () => tr.localScale.y, v => tr.localScale.y = v);
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		var tr = target.transform;
		Tween (target, args, Number (args, "x"), () => tr.position.x, v => tr.position = new Vector3 (v, tr.position.y, tr.position.z));
	}

	public static void FadeTo (GameObject target, Hashtable args)
	{
		var g = target.guiTexture;
		if (g != null)
			Tween (target, args, Number (args, "alpha"), () => g.color.a, v => g.color.a = v);
	}

	// Starts from alpha "a" and returns to the present alpha.
	public static void FadeFrom (GameObject target, Hashtable args)
	{
		var g = target.guiTexture;
		if (g == null)
			return;
		float present = g.color.a, a = Number (args, "a");
		g.color.a = a;
		Tween (target, args, present, () => a, v => g.color.a = v);
	}
}
