/*
 * Static mee gives the player car's instance once its Awake has run.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

	public static PlayerCar mee;
	public Transform backAnchor;
	void Awake () 
	{
		mee = this;
	}
}
