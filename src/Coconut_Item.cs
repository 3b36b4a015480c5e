/*
 * Removes the coconut at startup if it is already collected or being carried. Otherwise, when the
 * robot touches it, it records the collection, plays a sound and removes itself.
 */
using UnityEngine;

public class Coconut_Item : RobotCollisionBehaviour
{
	public AudioClip collectedSound;
	public int CoconutIndex = 1;
	
	void Start ()
	{
		// Checking the carried state too stops a coconut held across a restart from appearing
		// again in the scene.
		if (VirtualWorldGameLogic.CheckCoconut(CoconutIndex) || VirtualWorldGameLogic.CarryingCoconut(CoconutIndex))
		{	
			destroy();
		}
	}
	
	void OnTriggerEnter( Collider c )
	{
		if( IsRobotCollision( c ) )
		{
			VirtualWorldGameLogic.CollectCoconut(CoconutIndex);
			AudioSource.PlayClipAtPoint( collectedSound, transform.position );
			destroy();
		}
	}
	void destroy()
	{
		Debug.Log("Destroying Coconut....");
		Destroy(gameObject);
	}
}
