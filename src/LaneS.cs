/*
 * Copies this object's local yaw into a private field every frame.
 */
using UnityEngine;

public class LaneS : MonoBehaviour {

    float yRot;
	
	void Update () {

        yRot = transform.localEulerAngles.y;

    }
}
