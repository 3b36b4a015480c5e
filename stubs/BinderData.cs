// Stand-ins for the link with the robot-programming environment, which is not here: the host sets what it would.
// BinderData holds the platform (--platform) and whether a program runs (the "emulator" command); RobotCControl reads it.
public static class BinderData
{
	public static TEmulatorState EmulatorState = TEmulatorState.stopped;
	public static TPlatformType PlatformType = TPlatformType.NXT;
}

public enum TEmulatorState
{
	stopped,
	running,
}

public static class RobotCControl
{
	public static TEmulatorState state { get { return BinderData.EmulatorState; } }
}
