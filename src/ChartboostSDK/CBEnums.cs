/*
 * Enumerations for ad click errors, level reporting categories and status bar handling;
 * CBLevelType numbering starts at one.
 */
namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}

	public enum CBLevelType {
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}

	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
}
