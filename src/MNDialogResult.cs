/// <summary>
/// Dialog outcomes; implicit values run from YES as 0 to CLOSED as 5.
/// </summary>
public enum MNDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
};
