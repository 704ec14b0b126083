/*
 * Shows only the car picked in CarSelection and makes it the player car's back anchor.
 */
using UnityEngine;

public class CurrentCarSlection : MonoBehaviour {

	public GameObject[] allCars;
	public float currentCarSpeed;
	public static CurrentCarSlection mee;
	void Start () 
	{
		// currentCar is 1-based with 0 treated as 1, so a value of 2 activates allCars[1].
		if (CarSelection.currentCar == 0) {
						CarSelection.currentCar = 1;
				}
	
		for(int i = 0 ; i < allCars.Length; i++)
		{
			allCars[i].SetActive(false);
		}
		allCars[CarSelection.currentCar-1].SetActive(true);
		PlayerCar.mee.backAnchor = allCars[CarSelection.currentCar-1].transform;
	}
	
}
