using UnityEngine;

public class ModeSelection : MonoBehaviour {

	/// <summary>
	/// The race mode; GameManager.CheckResult judges only "onOnOne".
	/// </summary>
	public static string gameMode;
}
