/*
 * Spins this object every frame, fades bg in, and animates a dotted Loading label every half
 * second.
 */
using UnityEngine;

public class loadRotater : MonoBehaviour {

    public GameObject bg;
    public TextMesh loadingTxt;
    void Awake()
    {
        loadingTxt.text = "Loading.";
        iTween.FadeFrom(bg, iTween.Hash("a", 0, "time", 2, "delay", 1));
        InvokeRepeating("loadingprogress", 1.0f, 0.5f);


    }
	void Update () {
        transform.Rotate(Vector3.back * 3f);
	}
    void loadingprogress()
    {
        loadingTxt.text = loadingTxt.text + ".";
        // The reset happens once the fourth dot makes 11 characters, so at most three dots show.
        if (loadingTxt.text.Length > 10)
        {
            loadingTxt.text = "Loading.";
        }

    }
}
