public enum TPlatformType
{
	NXT,
	TETRIX,
	EV3,
	IQ,
	VEX,
}

public class PlatformInfo
{
	public static readonly PlatformInfo current = new PlatformInfo();

	/// <summary>
	/// The robot-programming environment tells which platform the game runs for.
	/// </summary>
	public TPlatformType id { get { return BinderData.PlatformType; } }
}
