using UnityEngine;

public class Loading : MonoBehaviour {

	/// <summary>
	/// The level to load next; set by whoever loads this scene.
	/// </summary>
	public static string levelName;
	void Start () 
	{
		// Waits so the loading screen shows before the level loads.
		Invoke ("LoadLevel", 3);
	}
	void LoadLevel ()
	{
		Application.LoadLevel (levelName);
	}
}
