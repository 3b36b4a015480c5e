/// <summary>
/// Outcome of a login: success or one of three error kinds.
/// </summary>
public enum LoginResult
{
	SUCCESS,
	ERROR_SEARCH,
	ERROR_UNKNOWN,
	ERROR_NO_ACCESS
}
