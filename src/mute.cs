/*
 * Toggles global audio volume between 0 and 1 when a mouse release lands on this GUITexture,
 * keeping the state in static mute1, which all instances share; Update redraws the icon from mute1
 * every frame.
 */
using UnityEngine;

public class mute : MonoBehaviour {
	public static bool mute1;
	public Texture2D muteTex;
	public Texture2D unMuteTex;
	void Start () {
	
	}
	void MouseClicked (Vector3 pos) {
		if(guiTexture.GetScreenRect().Contains(pos)){
			
			iTween.ScaleTo( guiTexture.gameObject, iTween.Hash( "x", 0.001f, "y", 0.001f, "time", 0f, "delay", 0, "easetype", "spring") );
			
			// Only a release toggles; the press branch in Update just enlarges the button, so a
			// press without a release over it changes nothing.
			if(!mute1) {
				mute1 = true;
				AudioListener.volume = 0;
			} else {
				mute1 = false;
				AudioListener.volume = 1;
			}
		}
		
	}
	void Update () {
		if( Input.GetMouseButtonUp(0) ) {
			MouseClicked(Input.mousePosition);
		}
		if(mute1) {
			transform.guiTexture.texture = muteTex;
		} else {
			transform.guiTexture.texture = unMuteTex;
		}
		
		
		if( Input.GetMouseButtonDown(0) ) {
			if(guiTexture.GetScreenRect().Contains(Input.mousePosition)){
				iTween.ScaleTo( guiTexture.gameObject, iTween.Hash( "x", 0.01f, "y", 0.01f, "time", 0f, "delay", 0, "easetype", "spring") );
			}
		}
	
	}
}
