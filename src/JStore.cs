/*
 * Drives a store screen of six GUITexture buttons. Pressing the mouse over a button enlarges it
 * instantly and starts a purchase through GoogleIAB for one entry of
 * OBMENOInApps.Instance.allSkus; releasing over a button shrinks it back. Update polls the mouse
 * each frame: it hands press positions to MovingControls and handles releases itself. The buttons
 * and mg must be assigned in the inspector, because their screen rectangles are read on every
 * click and a missing one throws a NullReferenceException.
 */
using UnityEngine;

public class JStore : MonoBehaviour {

    private Vector3 Store_Textpos = new Vector3(0.4f, 0.85f, 2.0f);
    private Vector3 noadspos = new Vector3(0.06f, 0.19f, 1.0f);
    private Vector3 unlockgunspos = new Vector3(0.36f, 0.19f, 1.0f);
    private Vector3 unlockgunslevelspos = new Vector3(0.66f, 0.19f, 1.0f);
    private Vector3 Exit_BTpos = new Vector3(0.0f, 0.0f, 2.0f);
    private Vector3 Buy1pos = new Vector3(0.11f, 0.15f, 1.0f);
    private Vector3 Buy2pos = new Vector3(0.42f, 0.15f, 1.0f);
    private Vector3 Buy3pos = new Vector3(0.71f, 0.15f, 1.0f);

    private GUITexture Store_Text;
    private GUITexture noads;
    private GUITexture unlockguns;
    private GUITexture unlockgunslevels;
    private GUITexture Exit_BT;
    private GUITexture Buy1;
    private GUITexture Buy2;
    private GUITexture Buy3;
    public GUITexture btn1;
    public GUITexture btn2;
    public GUITexture btn3;
    public GUITexture btn4;
    public GUITexture btn5;
    public GUITexture btn6;
    public GUITexture mg;

    /// <summary>
    /// Cleared in Start. While it is true, presses trigger neither the scale-up nor a purchase,
    /// though release scaling still runs.
    /// </summary>
    private bool onTimeclick;
    private bool mgamesclicked;


    public GameObject storeObj;
    void Start()
    {
		checkLocks();
        onTimeclick = false;
        
    }
	void checkLocks() {
		
	}
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);        
        }
        // Release checks ignore where the press happened, so releasing over a button snaps it to
        // 0.001 scale even if the press started elsewhere; a time of 0 makes the tween apply at
        // once.
        if (Input.GetMouseButtonUp(0))
        {        
            if (btn1.GetScreenRect().Contains(Input.mousePosition) )
            {
                iTween.ScaleTo(btn1.gameObject, iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            }

            if (btn2.GetScreenRect().Contains(Input.mousePosition) )
            {
                iTween.ScaleTo(btn2.gameObject, iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            }
            if (btn3.GetScreenRect().Contains(Input.mousePosition) )
            {
                iTween.ScaleTo(btn3.gameObject, iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            }
            if (btn4.GetScreenRect().Contains(Input.mousePosition) )
            {
                iTween.ScaleTo(btn4.gameObject, iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            }
            if (btn5.GetScreenRect().Contains(Input.mousePosition) )
            {
                iTween.ScaleTo(btn5.gameObject, iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            }
            if (btn6.GetScreenRect().Contains(Input.mousePosition) )
            {
                iTween.ScaleTo(btn6.gameObject, iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            }

        } //End of MouseUP

    }

    /// <summary>
    /// Each button test is separate rather than else-if, so a point inside overlapping rectangles
    /// scales and buys for every one of them. Input.mousePosition arrives as a Vector3 and converts
    /// to Vector2 here, dropping z; the screen rect and the mouse position are both in pixels.
    /// </summary>
    void MovingControls(Vector2 position)
    {
        
        if (btn1.GetScreenRect().Contains(position) && !onTimeclick)
        {
            // Scaling to 0.01 with zero time gives the pressed look; the release branch in Update
            // returns the button to 0.001.
            iTween.ScaleTo(btn1.gameObject, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.0f, "delay", 0, "easetype", "spring"));
          
            print("Noads Buy");
            // Buttons map in order to allSkus indices 0, 2, 3, 4, 5 and 6, so index 1 is never
            // requested here; the list needs at least seven entries or a btn6 press throws.
            GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[0]);
        }
        if (btn2.GetScreenRect().Contains(position) && !onTimeclick)
        {
            iTween.ScaleTo(btn2.gameObject, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            print("4.99  Buy");
            GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[2]);

        }
        if (btn3.GetScreenRect().Contains(position) && !onTimeclick)
        {
            iTween.ScaleTo(btn3.gameObject, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            print("7.99  Buy");
            GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[3]);
        }
        if (btn4.GetScreenRect().Contains(position) && !onTimeclick)
        {
            iTween.ScaleTo(btn4.gameObject, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            print("9.99 Buy");
            GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[4]);
        }
        if (btn5.GetScreenRect().Contains(position) && !onTimeclick)
        {
            iTween.ScaleTo(btn5.gameObject, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            print("12.99 Buy");
            GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[5]);
        }
        if (btn6.GetScreenRect().Contains(position) && !onTimeclick)
        {
            iTween.ScaleTo(btn6.gameObject, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.0f, "delay", 0, "easetype", "spring"));
            print("19.99 Buy");
            GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[6]);
        }
       

        if (mg.GetScreenRect().Contains(position))
        {

        }
        
    }

   

}
