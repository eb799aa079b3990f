/// <summary>
/// RESULT_OK is 0 and the four failure cases follow as 1 to 4.
/// </summary>
public enum InstagramPostResult {
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,

	INTERNAL_EXCEPTION
}
