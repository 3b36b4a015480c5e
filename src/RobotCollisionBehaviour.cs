using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the level's triggers. The robot has more than one collider, so the ones inside are counted: begin is the
/// first robot collider in, end the last one out.
/// </summary>
public class RobotCollisionBehaviour : MonoBehaviour
{
	readonly List<Collider> robotCollidersInside = new List<Collider>();

	protected bool IsRobotCollision( Collider c )
	{
		return c.transform.root.GetComponent<RobotControl>() != null;
	}

	protected bool CollisionEnterIsRobot( Collider c )
	{
		return IsRobotCollision( c );
	}

	protected bool CollisionEnterIsBeginRobot( Collider c )
	{
		if( !IsRobotCollision( c ) )
			return false;
		robotCollidersInside.Add( c );
		return robotCollidersInside.Count == 1;
	}

	protected bool CollisionExitIsEndRobot( Collider c )
	{
		return IsRobotCollision( c ) && robotCollidersInside.Remove( c ) && robotCollidersInside.Count == 0;
	}
}
