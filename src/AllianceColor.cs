/// <summary>
/// Alliance a side belongs to: none, red or blue.
/// </summary>
public enum AllianceColor
{
	None,
	Red,
	Blue,
}
