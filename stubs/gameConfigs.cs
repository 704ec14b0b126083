// Stand-in for the ad and config SDK (an ad service: not rebuilt). It shows no ad: it logs each
// page or call it is asked for and keeps them, so a test can see them.
using System.Collections.Generic;
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public const string MENU_page = "MENU_page";
	public const string LEVELFAIL_page = "LEVELFAIL_page";
	public List<string> pages = new List<string> ();

	void Awake ()
	{
		mee = this;
		DontDestroyOnLoad (gameObject);
	}

	public void runActions (string page)
	{
		Debug.Log ("ad page " + page);
		pages.Add (page);
	}
}

public static class GameConfigs2015
{
	public static List<string> calls = new List<string> ();

	public static void moreGames ()
	{
		Debug.Log ("more games");
		calls.Add ("moreGames");
	}

	public static void shareNew ()
	{
		Debug.Log ("share");
		calls.Add ("shareNew");
	}
}
