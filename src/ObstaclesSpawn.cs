/*
 * Keeps exactly one randomly chosen obstacle from allItems active. It picks again whenever a
 * collider named "targetBack" enters this trigger.
 */
using UnityEngine;

public class ObstaclesSpawn : MonoBehaviour
{
	public GameObject[] allItems;
	int randomItems;
	void Start()
	{
		SpawnItem();
	}
	void SpawnItem()
	{
		 // The int form of Random.Range excludes the upper bound, so the index runs from 0 to
		 // Length − 1. The same item can be picked again.
		 randomItems = Random.Range(0,allItems.Length);
		for(int i = 0; i < allItems.Length; i++)
		{
			// Every item is hidden first, so only the chosen one stays active.
			allItems[i].SetActive(false);
		}
		allItems[randomItems].SetActive(true);
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().name == "targetBack")
		{
			SpawnItem();
		}
	}
}
