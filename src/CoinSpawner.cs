/*
 * Registers itself as the static instance and spawns a Coin prefab from Resources at a random
 * marker on start and on each SpawnCoin call, keeping the chosen index in a shared static.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {

	public static CoinSpawner mee;
	public Transform[] pos;
	Vector3 posMe;
	public static int myRandomPos;
	void Start () 
	{
		mee = this;
		SpawnCoin ();
	
	}

	public void SpawnCoin()
	{
		myRandomPos = Random.Range (0,pos.Length);
		posMe = new Vector3(pos[myRandomPos].transform.localPosition.x,pos[myRandomPos].transform.position.y,pos[myRandomPos].transform.position.z);
		Instantiate(Resources.Load ("Coin"), posMe, Quaternion.AngleAxis(0, new Vector3 (280, 180, 0)));
	
	}
}
