/*
 * Race tallies and a coin label, reachable through mee once Awake runs.
 */
using UnityEngine;

public class HudText : MonoBehaviour {

	public static HudText mee;
	public int coins, kiloMeter, meter, overTakes, score;
	public GUIText coinsGui;
	void Awake () 
	{
		mee = this;
	}
}
