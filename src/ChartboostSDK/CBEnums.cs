namespace ChartboostSDK

{
	/// <summary>
	/// Order matters if values are passed to native code as integers: Ignore is 0, Respect is 2.
	/// </summary>
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
	
	/// <summary>
	/// Indicates the error condition which caused ad failed to show. Most of the conditions are self explanatory.
	/// </summary>
	public enum CBImpressionError {
		Internal,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure,
		NoAdFound,
		/// <summary>
		/// Explicit 8 skips 7, so later members continue from 9; these integers must match the
		/// codes the native side reports.
		/// </summary>
		ImpressionAlreadyVisible = 8,
		NoHostActivity,
		UserCancellation,
		InvalidLocation,
		VideoUnAvailable,
		VideoIdMissing,
		ErrorPlayingVideo,
		InvalidResponse,
		AssetsDownloadFailure,
		ErrorCreatingView,
		ErrorDisplayingView
	}

}
