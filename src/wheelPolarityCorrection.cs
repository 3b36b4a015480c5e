/*
 * On IQ and VEX platforms, and only when the enabled field is set, Awake runs once. It sets the
 * scale to -1 on every driver-control mapping whose first axis is MixRight, then sets the hinge
 * joint axis from the three integer fields.
 */
using UnityEngine;

public class wheelPolarityCorrection : MonoBehaviour {
    public bool enabled;
    public int xValue;
    public int yValue;
    public int zValue;


    void Awake() 
    {
        if (enabled)
        {
            if (BinderData.PlatformType == TPlatformType.IQ || BinderData.PlatformType == TPlatformType.VEX) 
            {
                foreach(InputMapping mapping in RobotInfo.current.levelsettings.driverControls)
                    if (mapping.axes[0].ToString() == "MixRight")
                        mapping.axes[0].scale = -1f;

                hingeJoint.axis = new Vector3(xValue, yValue, zValue);

            }
        }
    }

	// Update is called once per frame
	void Update () 
    {

    }
}
