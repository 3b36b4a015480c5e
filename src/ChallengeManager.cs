using System;
using UnityEngine;

/// <summary>
/// Puts the scene's robot on the current start point. A restart reloads the level: the progress lives in the session,
/// so the scripts' Start methods rebuild it.
/// </summary>
public class ChallengeManager : MonoBehaviour
{
	public GameObject currentRobot;
	public event Action<Transform> RobotLoaded;

	void Start ()
	{
		currentRobot.transform.position = GameObject.Find( LevelInfo.currentStartingPoint.name ).transform.position;
		if( RobotLoaded != null )
			RobotLoaded( currentRobot.transform );
	}

	public void RestartChallenge ()
	{
		Application.LoadLevel( Application.loadedLevelName );
	}
}
