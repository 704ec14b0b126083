/*
 * Runs the race scene's HUD and result logic. On start it registers as the static instance, marks
 * background music as playing and rescales five HUD bars from an 800 by 1280 reference. Each frame
 * it pulls a lagging chase car forward. CheckResult picks the win or game-over scene by comparing
 * the two cars' z positions.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager mee;

	static float customWidth = 800f;
	static float customHeight = 1280f;

	public GUITexture coinBar;
	public GUITexture scoreBar;
	public GUITexture speedBar;
	public GUITexture distanceBar;
	public GUITexture overTakeBar;

	static Rect returnRect;

	void Start () 
	{
		mee = this;
		Menu.bgPlaying = true;
		coinBar.pixelInset = scaledRect(0,0,coinBar.gameObject.guiTexture.pixelInset.width,coinBar.gameObject.guiTexture.pixelInset.height);
		scoreBar.pixelInset = scaledRect(0,0,scoreBar.gameObject.guiTexture.pixelInset.width,scoreBar.gameObject.guiTexture.pixelInset.height);
		speedBar.pixelInset = scaledRect(0,0,speedBar.gameObject.guiTexture.pixelInset.width,speedBar.gameObject.guiTexture.pixelInset.height);
		distanceBar.pixelInset = scaledRect(0,0,distanceBar.gameObject.guiTexture.pixelInset.width,distanceBar.gameObject.guiTexture.pixelInset.height);
		overTakeBar.pixelInset = scaledRect(0,0,overTakeBar.gameObject.guiTexture.pixelInset.width,overTakeBar.gameObject.guiTexture.pixelInset.height);
	
	}
	public void CheckResult()
	{
		if(ModeSelection.gameMode == "onOnOne")
		{
			print (GameObject.FindGameObjectWithTag("PlayerCar").transform.position.z + " this is player car position");
			print (GameObject.FindGameObjectWithTag("ChaseCar").transform.position.z + " this is chase car position");
			
			// A tie counts as a loss, and in any mode other than onOnOne CheckResult does nothing.
			if(GameObject.FindGameObjectWithTag("ChaseCar").transform.position.z >= GameObject.FindGameObjectWithTag("PlayerCar").transform.position.z )
			{
				GameOverClass ();
			}
			else
			{
				GameWinClass();
			}
		}
	
	}
	void Update()
	{
		if (GameObject.FindGameObjectWithTag ("ChaseCar") != null) {
						// When the chase car is 30 or more units behind the player, it moves 10
						// units forward each frame until the gap is under 30. This assumes a
						// PlayerCar exists whenever a ChaseCar does.
						if (GameObject.FindGameObjectWithTag ("ChaseCar").transform.position.z <= GameObject.FindGameObjectWithTag ("PlayerCar").transform.position.z - 30f) {
								GameObject.FindGameObjectWithTag ("ChaseCar").transform.position = new Vector3 (GameObject.FindGameObjectWithTag ("ChaseCar").transform.position.x,
																                           GameObject.FindGameObjectWithTag ("ChaseCar").transform.position.y,
																                           GameObject.FindGameObjectWithTag ("ChaseCar").transform.position.z + 10f);
						}
				}
	}
	public void GameWinClass()
	{
		Application.LoadLevel ("GameWin");
	}

	public void GameOverClass()
	{
		print ("GAMEOVER ####  Dana");
		Application.LoadLevel ("Gameover");
	}

	public static Rect scaledRect(float x, float y, float width, float height)
	{
		// Each value is scaled by the ratio of real to reference size. For example, a width of 200
		// on a 400-pixel-wide screen becomes 200 * 400 / 800 = 100.
		x = x * Screen.width / customWidth;
		y = y * Screen.height / customHeight;
		width = width * Screen.width / customWidth;
		height = height * Screen.height / customHeight;
		returnRect = new Rect(x,y,width,height);
		return returnRect;
	}
}
