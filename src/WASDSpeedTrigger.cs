/*
 * Gives a speed factor from how many of the threshold radii around this object contain the robot.
 */
using UnityEngine;
using System.Linq;

public class WASDSpeedTrigger : RobotCollisionBehaviour {
   
    public float[] thresholds = new float[0];
    
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        
        foreach ( var t in thresholds )
            Gizmos.DrawWireSphere( transform.position, t );
    }
    
    public float GetSpeed( Transform robot ) 
    {
        var range = Vector3.Distance( robot.position, transform.position );
        
        // With thresholds 2, 4 and 8 and the robot at distance 3, two radii exceed it, giving 2/3;
        // with no thresholds the factor is 1.
        return thresholds.Any() ? (float)thresholds.Count( t => range < t ) / thresholds.Length : 1;
    }
}
