/*
 * Each frame, looks up this object's start point in the current level by its GameObject name. It
 * shows the enabled texture when that start point has no requirement or the session has the
 * required achievement, and the disabled texture otherwise.
 */
using UnityEngine;

public class StartingPoint : MonoBehaviour {

	public Texture2D StartEnabled;
	public Texture2D StartDisabled;
	public StartingPoint(){}

	void Update () {
	  // Lookup by the object's name means the name must match a start point in the current level.
	  AchievementRef CurrentRequirement = LevelInfo.current.startpoints.Lookup(name).requirement;
	  if(CurrentRequirement==null || Session.current.CheckAchievement(CurrentRequirement))
	    renderer.material.mainTexture = StartEnabled;

	  else
	    renderer.material.mainTexture = StartDisabled;
	}
}
