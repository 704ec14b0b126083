/*
 * Drives the game-over screen. Start schedules an ad after half a second, stretches both
 * backgrounds to the full screen, rescales every child GUITexture from a reference size, and hides
 * the five stat texts for 1.4 seconds. Each frame it reads mouse and Escape input. Pressing on a
 * button shrinks it as feedback, and releasing on it shrinks it further and runs its action. Retry
 * and home fade out and load their scene one second later.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour
{
	public GUITexture bg;
	public GUITexture BgBlack;
	public GUITexture retry;
	public GUITexture homeBtn;
	public GUITexture b1;
	public GUITexture b2;
	public GUITexture b3;
	public GUITexture b4;
	public GUITexture b5;
	public GUITexture title;
	public GUITexture mg;
	public GUITexture share;
		
	Vector3 b1Pos;
	Vector3 b1PrePos;
	Vector3 b2Pos;
	Vector3 b2PrePos;
	Vector3 b3Pos;
	Vector3 b3PrePos;
	Vector3 b4Pos;
	Vector3 b4PrePos;
	Vector3 b5Pos;
	Vector3 b5PrePos;
	Vector3 titlePos;
	Vector3 titlePrePos;
	Vector3 retryPos;
	Vector3 retryPrePos;

	public GUIText distTxt;
	public GUIText overTakesTxt;
	public GUIText coinTxt;
	public GUIText scoreTxt;
	public GUIText moneyTxt;

	
	float DivideX;
	float DivideY;
	float DivideWidth;
	float DivideHeight;
	/// <summary>
	/// This is the reference resolution the child insets were laid out for, and SetUIResolution
	/// divides by it.
	/// </summary>
	public float ScreenWidth;
	public float ScreenHeight;
	

	public GUITexture[] allTextures;
	void Start () 
	{
		Invoke ("ShowAd", 0.5f);
		Invoke ("Submit", 2f);
		b1Pos = new Vector3 (0.1f, 0.72f, 2f);
		b2Pos = new Vector3 (0.1f, 0.625f, 2f);
		b3Pos = new Vector3 (0.1f, 0.48f, 2f);
		b4Pos = new Vector3 (0.1f, 0.36f, 2f);
		b5Pos = new Vector3 (0.1f, 0.24f, 2f);
		titlePos = new Vector3 (0.28f, 0.79f, 2f);
		retryPos = new Vector3 (0.45f, 0.35f, 3f);
		
		b1PrePos = new Vector3 (b1.transform.position.x, b1.transform.position.y, b1.transform.position.z); 
		b2PrePos = new Vector3 (b2.transform.position.x, b2.transform.position.y, b2.transform.position.z); 
		b3PrePos = new Vector3 (b3.transform.position.x, b3.transform.position.y, b3.transform.position.z); 
		b4PrePos = new Vector3 (b4.transform.position.x, b4.transform.position.y, b4.transform.position.z); 
		b5PrePos = new Vector3 (b5.transform.position.x, b5.transform.position.y, b5.transform.position.z); 
		titlePrePos = new Vector3 (title.transform.position.x, title.transform.position.y, title.transform.position.z);
		retryPrePos = new Vector3 (retry.transform.position.x, retry.transform.position.y, retry.transform.position.z);
		
		bg.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		BgBlack.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		
		// This fills the array from every GUITexture under this object, replacing any inspector
		// value, and must come before SetUIResolution iterates it.
		allTextures = transform.GetComponentsInChildren<GUITexture> ();
		SetUIResolution ();
		UiTween ();
		// The texts stay hidden until setUiActive runs 1.4 seconds later.
		setUiDeActive ();
		Invoke ("setUiActive", 1.4f);
		// Font size follows screen width with integer division, so 720 pixels gives 720 / 30 = 24.
		distTxt.fontSize = Screen.width / 30;
		overTakesTxt.fontSize = Screen.width/30;
		coinTxt.fontSize = Screen.width/30;
		scoreTxt.fontSize = Screen.width/30;
		moneyTxt.fontSize = Screen.width/30;
	}
	void setUiActive()
	{
		distTxt.enabled = true;
		overTakesTxt.enabled = true;
		coinTxt.enabled = true;
		scoreTxt.enabled = true;
		moneyTxt.enabled = true;
	}
	void setUiDeActive()
	{
		distTxt.enabled = false;
		overTakesTxt.enabled = false;
		coinTxt.enabled = false;
		scoreTxt.enabled = false;
		moneyTxt.enabled = false;
	}
	
	void UiTween()
	{
	}
	void UiBackTween()
	{
		setUiDeActive ();
		
		
	}
	
	void Loadmenu()
	{		
		Application.LoadLevel ("Menu");
	}
	
	void LoadGame()
	{
		Loading.levelName = "carSelection";
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// Called on mouse release with the pointer in screen pixels, the same space GetScreenRect
	/// uses. Every button is tested in turn, so overlapping rects would all fire.
	/// </summary>
	void MouseClicked(Vector3 pos)
	{
		if (retry.GetScreenRect ().Contains (pos)) {
						
						iTween.ScaleTo (retry.gameObject, iTween.Hash ("x", 0.001f, "y", 0.001f, "time", 0f, "delay", 0, "easetype", "spring"));
						BgFade.mee.FadeOut ();
						// LoadGame sets Loading.levelName to carSelection one second after the
						// fade-out starts, then switches to the Loading scene.
						Invoke ("LoadGame", 1f);
						UiBackTween ();
				}
		if (homeBtn.GetScreenRect ().Contains (pos)) {

						iTween.ScaleTo(homeBtn.gameObject,iTween.Hash("x",0.001f,"y",.001f,"time",0f,"delay",0,"easetype", "spring"));
						// bgPlaying is cleared before returning to Menu, and GameManager sets it
						// back to true when a race scene starts.
						Menu.bgPlaying = false;
						BgFade.mee.FadeOut ();
						Invoke ("Loadmenu", 1f);
						UiBackTween ();
		}
		if (mg.GetScreenRect ().Contains (pos)) {
						iTween.ScaleTo (mg.gameObject, iTween.Hash ("x", 0.001f, "y", 0.001f, "time", 0f, "delay", 0, "easetype", "spring"));
						GameConfigs2015.moreGames ();
				}
		if(share.GetScreenRect ().Contains (pos)) {
						iTween.ScaleTo (share.gameObject, iTween.Hash ("x", 0.001f, "y", 0.001f, "time", 0f, "delay", 0, "easetype", "spring"));
			GameConfigs2015.shareNew();
				}
		
	}
	
	void Update()
	{

		
		if (Input.GetMouseButtonUp (0)) {
			MouseClicked (Input.mousePosition);
		}
		
		// Escape repeats the home button's steps without the scale feedback.
		if (Input.GetKeyDown (KeyCode.Escape)) {
						Menu.bgPlaying = false;
						BgFade.mee.FadeOut ();
						Invoke ("Loadmenu", 1f);
						UiBackTween ();
				}
		
		// Pressing only shrinks a button to 0.01 as feedback, and its action waits for mouse up
		// inside MouseClicked.
		if (Input.GetMouseButtonDown(0)) {
			if(homeBtn.GetScreenRect().Contains(Input.mousePosition))
			{
				iTween.ScaleTo(homeBtn.gameObject,iTween.Hash("x",0.01f,"y",.01f,"time",0f,"delay",0,"easetype", "spring"));				
			}
			
			if(retry.GetScreenRect().Contains(Input.mousePosition))
			{
				iTween.ScaleTo(retry.gameObject,iTween.Hash("x",0.01f,"y",.01f,"time",0f,"delay",0,"easetype", "spring"));				
			}
			if(mg.GetScreenRect().Contains(Input.mousePosition))
			{
				iTween.ScaleTo(mg.gameObject,iTween.Hash("x",0.01f,"y",.01f,"time",0f,"delay",0,"easetype", "spring"));				
			}
				if (share.GetScreenRect ().Contains (Input.mousePosition)) {
						iTween.ScaleTo (share.gameObject, iTween.Hash ("x", 0.01f, "y", 0.01f, "time", 0f, "delay", 0, "easetype", "spring"));
				}
		}
	}
	
	
	void SetUIResolution()
	{
		foreach (GUITexture g in allTextures) {
						// Each inset value becomes a fraction of the reference size and is
						// re-applied to the real screen. With ScreenWidth 800, an x of 200 gives
						// DivideX 4, and a 1600-pixel screen then gets 1600 / 4 = 400. An inset
						// value of 0 gives an infinite divisor and so stays 0.
						DivideX = ScreenWidth / g.pixelInset.x;
						DivideY = ScreenHeight / g.pixelInset.y;
						DivideWidth = ScreenWidth / g.pixelInset.width;
						DivideHeight = ScreenHeight / g.pixelInset.height;
				
						g.pixelInset = new Rect (Screen.width / DivideX, Screen.height / DivideY, Screen.width / DivideWidth, Screen.height / DivideHeight);
				}
	}

	void ShowAd()
	{
		// Passes the level-fail page constant to the shared config's runActions.
		gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page);
	}
	void Submit()
	{
	}
}
