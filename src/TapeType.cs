/// <summary>
/// Two kinds of tape: USER and GOAL.
/// </summary>
public enum TapeType
{
	USER,
	GOAL,
}
