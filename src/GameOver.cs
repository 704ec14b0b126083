/*
 * Ends play when the results scene starts, sizes the text to the screen and rescales the child GUI
 * textures. It then shows the run's stats from HudText.mee, works out a money reward and adds the
 * run's values to the totals saved in PlayerPrefs. The divisor fields are shared:
 * buttoncalculations writes them just before each texture's inset is rebuilt.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public GUIText distTxt;
	public GUIText overTakesTxt;
	public GUIText coinTxt;
	public GUIText scoreTxt;
	public GUIText moneyTxt;

	public int money;

	public GUITexture[] allTextures;
	
	private float aspectRatio;
	private float scaledWidth;
	private float widthDivisor;
	private float heightDivisor;

	
	public static  GameOver mee;
	
	void  Start (){
		PlayArea.mee.GameIsStarted=false;

		mee=this;
		// Integer division, so a 1080-pixel-wide screen gives size 36.
		distTxt.fontSize=Screen.width/30;
		overTakesTxt.fontSize=Screen.width/30;
		coinTxt.fontSize=Screen.width/30;
		scoreTxt.fontSize=Screen.width/30;
		moneyTxt.fontSize=Screen.width/30;

	
		allTextures=GetComponentsInChildren<GUITexture>();
	
		resolutionIndependent();

		//for result scene
		distTxt.text=	HudText.mee.kiloMeter.ToString()+"."+HudText.mee.meter.ToString("000")+" kms";
		// The meter part is zero-padded to three digits, so 2 km 5 m shows as "2.005".
		overTakesTxt.text=HudText.mee.overTakes.ToString();
		coinTxt.text=HudText.mee.coins.ToString();
		scoreTxt.text=HudText.mee.score.ToString();

		//money
		money=(HudText.mee.score/10)+(HudText.mee.coins*10)+(HudText.mee.kiloMeter*100)+(HudText.mee.overTakes*10);

		print ("money "+money);
		//saving values
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+money);
		PlayerPrefs.SetInt("score",PlayerPrefs.GetInt ("score")+HudText.mee.score);
		PlayerPrefs.SetInt("kiloMeter",PlayerPrefs.GetInt ("kiloMeter")+HudText.mee.kiloMeter);
		// Meters are summed apart from kilometers with no carry, so the saved value can pass 999.
		PlayerPrefs.SetInt("meter",PlayerPrefs.GetInt ("meter")+HudText.mee.meter);
		
		//moneyyy
		moneyTxt.text="$ "+PlayerPrefs.GetInt ("money").ToString ();

		print ("money in plyer prefbs "+PlayerPrefs.GetInt ("money"));
	}

	
	void UiTween()
	{
	
	}
	void UiBackTween()
	{
	
	}



	
	void resolutionIndependent (){
		foreach (GUITexture sprite in allTextures) {
			if(sprite.gameObject.tag!="bg")
			{
				buttoncalculations(sprite.pixelInset.width,sprite.pixelInset.height,800,1280);
				// Inset is read before it is replaced. Both sides scale from Screen.width only,
				// and the negative half offsets center the texture.
				sprite.pixelInset=new Rect(-(Screen.width/widthDivisor)/2,-(Screen.width/heightDivisor)/2,(Screen.width/widthDivisor),(Screen.width/heightDivisor));
			}
			else
			{
				sprite.pixelInset=new Rect(-Screen.width/2,-Screen.height/2,(Screen.width),(Screen.height));
			}
		}
	}
	
	void Update () {

		if(Input.GetMouseButtonUp(0))
		{

		
		
		}
	}
	
	
	void calcAspectRatio(float buttonwidth,float buttonheight)
	{
		aspectRatio=buttonwidth/buttonheight;
	}
	void calcScaledWidth(float buttonwidth,float pageres,float minscreen)
	{
		scaledWidth=(buttonwidth*minscreen)/(pageres);
	}
	
	void calcWidthDivisor(float minscreen,float scaledWidth)
	{
		widthDivisor=minscreen/scaledWidth;
	}
	
	void calcHeightDivisor(){
		heightDivisor=aspectRatio*widthDivisor;
	}
	/// <summary>
	/// A 200x100 texture on an 800 page gives aspect 2, scaled 320, widthDivisor 4, heightDivisor
	/// 8: a quarter of the screen width, half as tall.
	/// </summary>
	void buttoncalculations(float buttonwidth,float buttonheight,float pageres,float minscreen)
	{
		calcAspectRatio(buttonwidth,buttonheight);
		calcScaledWidth(buttonwidth,pageres,minscreen);
		calcWidthDivisor(minscreen,scaledWidth);
		calcHeightDivisor();
	}
}
