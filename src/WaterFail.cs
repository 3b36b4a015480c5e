/*
 * The trigger handler sets a flag that OnGUI reads. Once the flag is set, OnGUI draws a button at
 * RetryAreaRect on every GUI pass, and a click restarts through the first ChallengeManager found.
 */
using UnityEngine;

/// If a robot enters our trigger, deactivate it and offer a retry
public class WaterFail : RobotCollisionBehaviour {

	private bool showFailedPopup;
	public GUIStyle retryButtonStyle;
	public Rect RetryAreaRect;
	
    void OnGUI()
	{
		if ( showFailedPopup )
		{
          	if( GUI.Button( RetryAreaRect , GUIContent.none, retryButtonStyle ) )
			{
				FindObjectOfType<ChallengeManager>().RestartChallenge();
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(CollisionEnterIsRobot(c))
		{			
			Debug.Log("Robot Touched Water!");
			c.transform.root.gameObject.GetComponent<RobotControl>().Deactivate();
			showFailedPopup = true;
		}	
				
		
	}


	
}
