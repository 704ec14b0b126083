/*
 * Runs the intro screen before the menu. Start sets showHelp, stretches the background to the
 * screen, records where the two title objects and the tap prompt start, slides them in and writes
 * default PlayerPrefs. When the player clicks the collider named "taptocontinue", the tweens are
 * reversed and the "Menu" scene loads one second later.
 */
using UnityEngine;

public class MenuIntro : MonoBehaviour
{
	public GameObject titleFreeway,titleTR,titleStrip,Bg,tapTopContinue;
	public GUITexture BgTexture;
	 Vector3 titleFreewayPos,titleFreeWayPrePos,titleTRPos,titleTRPrePos,titleStripPos,titleStripPrePos,tapPos,tapPrePos;
	/// <summary>
	/// Static flag that is set to true each time this screen starts, so scripts in later scenes can
	/// read it.
	/// </summary>
	public static bool showHelp;

	void  Start ()
	{
        showHelp = true;
		BgTexture.pixelInset = new Rect(0, 0,	Screen.width, Screen.height);
		titleFreewayPos = new Vector3(-4.19f,3.61f,-2.57f);
		// Each start position is read before menuTween moves the object, so menuBackTween can
		// return it to exactly this x.
		titleFreeWayPrePos = titleFreeway.transform.position;
		titleTRPos = new Vector3(-1.86f,2.52f,-3f);
		titleTRPrePos = titleTR.transform.position;
		titleStripPos = new Vector3(11.8f,5.39f,1);
		titleStripPrePos = titleStrip.transform.position;
		tapPos = new Vector3(0.5f,-2.5f,-1.98f);
		tapPrePos = tapTopContinue.transform.position;
		
		menuTween();
		if(!PlayerPrefs.HasKey("controllerInput"))
		    {
		        PlayerPrefs.SetString("controllerInput","tilt");
		    }
		if(!PlayerPrefs.HasKey("TutorialMode"))
		{
		    PlayerPrefs.SetInt("TutorialMode",0);
		}
		
	}
	/// <summary>
	/// Tween timing: the background fades in over 0.5 s, and both title objects slide in after a
	/// 0.7 s delay and settle at 1.5 s. The tap prompt starts only then and settles at 2.3 s. Only
	/// x is animated.
	/// </summary>
	void menuTween()
	{
	    iTween.FadeTo(BgTexture.gameObject,iTween.Hash("alpha",1f,"time",0.5f,"delay",0,"easetype","linear"));
	    iTween.MoveTo(titleFreeway.gameObject,iTween.Hash("x",titleFreewayPos.x,"time",0.8f,"delay",0.7,"easetype",iTween.EaseType.easeOutExpo));
		iTween.MoveTo(titleTR.gameObject,iTween.Hash("x",titleTRPos.x,"time",0.8f,"delay",0.7,"easetype",iTween.EaseType.easeOutExpo));
		iTween.MoveTo(tapTopContinue.gameObject,iTween.Hash("x",tapPos.x,"time",0.8f,"delay",1.5f,"easetype",iTween.EaseType.easeOutExpo));
	    iTween.FadeTo(titleStrip.gameObject,iTween.Hash("alpha",1f,"time",0.8f,"delay",0,"easetype","linear"));
	   
	}

	/// <summary>
	/// Objects slide back at once, while the background waits 0.5 s and then fades for 0.5 s. It
	/// reaches alpha 0 at 1.0 s, the same moment Invoke fires LoadNextPage.
	/// </summary>
	void menuBackTween()
	{
	    iTween.FadeTo(BgTexture.gameObject,iTween.Hash("alpha",0f,"time",0.5f,"delay",0.5,"easetype","linear"));
	    iTween.MoveTo(titleFreeway.gameObject,iTween.Hash("x",titleFreeWayPrePos.x,"time",0.8f,"delay",0,"easetype",iTween.EaseType.easeOutExpo));
		iTween.MoveTo(titleTR.gameObject,iTween.Hash("x",titleTRPrePos.x,"time",0.8f,"delay",0,"easetype",iTween.EaseType.easeOutExpo));
		iTween.MoveTo(tapTopContinue.gameObject,iTween.Hash("x",tapPrePos.x,"time",0.8f,"delay",0,"easetype",iTween.EaseType.easeOutExpo));
	    iTween.FadeTo(titleStrip.gameObject,iTween.Hash("alpha",0f,"time",0.5f,"delay",0,"easetype","linear"));
	   
	}
	/// <summary>
	/// Reached only through the Invoke string in Update.
	/// </summary>
	void LoadNextPage()
	{
	    Application.LoadLevel("Menu");
	}
	void Update ()
	{
	       RaycastHit hit;
	       Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	       // The ray hits only objects with colliders, so the tap prompt needs a collider named
	       // exactly "taptocontinue".
	       if (Physics.Raycast(ray,out hit))
	       {
	           
	           if (hit.collider.name=="taptocontinue" && Input.GetMouseButtonDown(0))
	           {
	               menuBackTween();
	               Invoke("LoadNextPage",1);
	           }
	       }
	}
}
