using UnityEngine;

public class BgFade : MonoBehaviour {

	public static BgFade mee;
	void Awake () 
	{
		mee = this;
	}
	/// <summary>
	/// Fades this GUITexture to opaque over one second.
	/// </summary>
	public void FadeOut ()
	{
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 1f, "time", 1f, "delay", 0, "easetype", "linear"));
	}
}
