using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// On the robot's root: the power given to each motor. Once deactivated its motors are 0 and stay so.
/// </summary>
public class RobotControl : MonoBehaviour
{
	public Dictionary<string, float> motors = new Dictionary<string, float>();
	bool deactivated = false;

	public void SetMotor( string motor, float power )
	{
		if( !deactivated )
			motors[ motor ] = power;
	}

	public void Deactivate ()
	{
		deactivated = true;
		foreach( var motor in motors.Keys.ToList() )
			motors[ motor ] = 0;
	}
}
