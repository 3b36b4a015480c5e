/*
 * Marks a path as reached when the robot enters the trigger, then removes itself. It also removes
 * itself at startup, or on any later frame, once VirtualWorldGameLogic reports the path as already
 * reached.
 */
using UnityEngine;

public class LocationTrigger : RobotCollisionBehaviour
{
	
	public int triggerIndex;
	
	void Start ()
	{
		destroyIfUnlocked();
	}
	
	void Update ()
	{
		// Checked every frame, so the trigger disappears even when the path is asserted from
		// elsewhere.
		destroyIfUnlocked();
	}

	void OnTriggerEnter( Collider other )
	{	
		if (IsRobotCollision(other))
		{
			unlockStartingPoints();
			destroy();
		}
	}
	
	void unlockStartingPoints()
	{
		VirtualWorldGameLogic.AssertPath( triggerIndex );
	}
	
	void destroyIfUnlocked()
	{
		if (VirtualWorldGameLogic.CheckPath(triggerIndex))
		{
			destroy();
		}
	}
	
	void destroy()
	{
		Debug.Log("Destroying Trigger Area...");
		Destroy(gameObject);	
	}
}
