/*
 * Keeps one pickup cycling through a lane. It moves to a random marker of the lane named by
 * currntRow when it starts and whenever it touches the object named targetBack. When the player's
 * car touches it, it credits a coin, hides, and comes back two seconds later through the same
 * respawn routine.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{

	public Transform[] poses;
	public Transform[] poses2;
	public Transform[] poses3;
	public Transform[] poses4;
	public Transform[] poses5;
	public string currntRow;
	public AudioClip coinSound;
	int myRandomPos;
	
	void Start ()
	{
		SpawnAgain ();
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "targetBack") {
			SpawnAgain ();
		}
		if (other.gameObject.tag == "PlayerCar") {
			CoinCollected ();
		}
	}

	void CoinCollected ()
	{
		AudioSource.PlayClipAtPoint (coinSound, GameObject.FindWithTag ("MainCamera").transform.position);
		Instantiate (Resources.Load ("Coin+10"), transform.position, Quaternion.AngleAxis (180, new Vector3 (0, 0, 0)));
		// This is scheduled before the object is deactivated, and SpawnAgain's SetActive(true) is
		// what makes the coin visible again.
		Invoke ("SpawnAgain", 2);
		gameObject.SetActive (false);
		HudText.mee.coins++;
		HudText.mee.coinsGui.text = HudText.mee.coins.ToString ();
		// Adds one to the saved total under the coins key, which reads as 0 before it is first
		// written.
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 1);
	}

	void SpawnAgain ()
	{
		// Random.Range with ints excludes the upper bound, so three markers give 0, 1 or 2. R2 to
		// R5 roll again against their own array, and an empty array leaves index 0 out of range.
		myRandomPos = Random.Range (0, poses.Length);
		
		// X comes from the marker's local position, while y and z come from its world position. If
		// currntRow is none of R1 to R5, the coin neither moves nor reactivates.
		if (currntRow == "R1") {
			gameObject.SetActive (true);
			gameObject.transform.position = new Vector3 (poses [myRandomPos].transform.localPosition.x, poses [myRandomPos].transform.position.y, poses [myRandomPos].transform.position.z);
		}
		if (currntRow == "R2") {
			myRandomPos = Random.Range (0, poses2.Length);
			gameObject.SetActive (true);
			gameObject.transform.position = new Vector3 (poses2 [myRandomPos].transform.localPosition.x, poses2 [myRandomPos].transform.position.y, poses2 [myRandomPos].transform.position.z);
		}
		if (currntRow == "R3") {
			myRandomPos = Random.Range (0, poses3.Length);
			gameObject.SetActive (true);
			gameObject.transform.position = new Vector3 (poses3 [myRandomPos].transform.localPosition.x, poses3 [myRandomPos].transform.position.y, poses3 [myRandomPos].transform.position.z);
		}
		if (currntRow == "R4") {
			myRandomPos = Random.Range (0, poses4.Length);
			gameObject.SetActive (true);
			gameObject.transform.position = new Vector3 (poses4 [myRandomPos].transform.localPosition.x, poses4 [myRandomPos].transform.position.y, poses4 [myRandomPos].transform.position.z);
		}
		if (currntRow == "R5") {
			myRandomPos = Random.Range (0, poses5.Length);
			gameObject.SetActive (true);
			gameObject.transform.position = new Vector3 (poses5 [myRandomPos].transform.localPosition.x, poses5 [myRandomPos].transform.position.y, poses5 [myRandomPos].transform.position.z);
		}

	

	}

}
