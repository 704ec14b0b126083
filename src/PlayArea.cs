/*
 * Static mee gives this instance after Awake; GameIsStarted is its only state.
 */
using UnityEngine;

public class PlayArea : MonoBehaviour {

	public static PlayArea mee;
	public bool GameIsStarted;
	void Awake () 
	{
		mee = this;
	}
}
