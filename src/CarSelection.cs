using UnityEngine;

/// <summary>
/// The selected car, from 1; CurrentCarSlection treats 0 as the first. The car selection screen
/// itself is not part of these scripts.
/// </summary>
public class CarSelection : MonoBehaviour {

	public static int currentCar;
}
