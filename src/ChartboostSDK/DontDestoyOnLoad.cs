using UnityEngine;


namespace ChartboostSDK {
	/// <summary>
	/// Numbering starts at 1, so a default value of 0 names no level.
	/// </summary>
	public enum CBLevelType {
		HIGHEST_LEVEL_REACHED = 1, 	// Highest level reached by player
		CURRENT_AREA = 2, 			// Area the player is currently in 
		CHARACTER_LEVEL = 3, 		// Numerical level of character controlled by player
		OTHER_SEQUENTIAL = 4, 
		OTHER_NONSEQUENTIAL = 5,
	}

	/// <summary>
	/// Ignore is 0, so an unset field reads as Ignore.
	/// </summary>
	public enum CBStatusBarBehavior {
		Ignore, 					// Do not hide or display the device status bar
		RespectButtons, 			// Hide or display the status bar based on user preference in a Chartboost interstitial
		Respect						// Always respect the status bar preference, disregard user preferences
	}

	/// <summary>
	/// No member is numbered 7, so casting 7 gives an unnamed value.
	/// </summary>
	public enum CBImpressionError {
		Internal = 0,
		InternetUnavailable = 1,
		TooManyConnections = 2,
		WrongOrientation = 3,
		FirstSessionInterstitialsDisabled = 4,
		NetworkFailure = 5,
		NoAdFound = 6,
		ImpressionAlreadyVisible = 8,		
		NoHostActivity = 9,
		UserCancellation = 10,
		InvalidLocation = 11,	
		VideoUnAvailable = 12,		
		VideoIdMissing = 13,	
		ErrorPlayingVideo = 14,	
		InvalidResponse = 15,		
		AssetsDownloadFailure = 16,	
		ErrorCreatingView = 17,		
		ErrorDisplayingView = 18		
	}
}
