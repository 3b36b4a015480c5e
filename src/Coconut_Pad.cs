/*
 * When the robot enters, a sound and particle effect start. If the robot stays two seconds, the
 * pad tells VirtualWorldGameLogic to drop the carried coconuts. Leaving before then stops the
 * effect and cancels the pending call.
 */
using UnityEngine;
public class Coconut_Pad : RobotCollisionBehaviour
{
	public AudioClip sound;
	
	void OnTriggerEnter (Collider c)
	{
		if(CollisionEnterIsBeginRobot(c))
		{	
			AudioSource.PlayClipAtPoint( sound, transform.position );
			transform.Find("CoconutEffect").particleSystem.Play();
			Invoke ("DoProcessCoconut" ,2);
		}
	}

	void OnTriggerExit (Collider c)
	{
		if(CollisionExitIsEndRobot(c))
		{
			// Only a pending call is cancelled. After the two seconds have passed, leaving does
			// nothing.
			if (IsInvoking ("DoProcessCoconut")) 
			{
				transform.Find("CoconutEffect").particleSystem.Stop();
				CancelInvoke ("DoProcessCoconut");
			}
		} 
	}
	
	void DoProcessCoconut ()
	{
		VirtualWorldGameLogic.DropCoconuts();
	}
}
