using System.Linq;
using UnityEngine;

/// <summary>
/// Keyboard driving while no program runs: each driver control sets its motor to the sum of its axes, each times its
/// scale, times powerScale (GameUI sets it from the signal).
/// </summary>
public class InputController : MonoBehaviour
{
	public float powerScale = 1;

	void Update ()
	{
		if( BinderData.EmulatorState == TEmulatorState.running )
			return;
		RobotControl robot = FindObjectOfType<RobotControl>();
		foreach( InputMapping mapping in RobotInfo.current.levelsettings.driverControls )
			robot.SetMotor( mapping.motor, mapping.axes.Sum( axis => Input.GetAxis( axis.name ) * axis.scale ) * powerScale );
	}
}
