/*
 * Leaving this object's trigger sets the shared static setCam flag, and ResetCam clears it after
 * resetCamTime seconds.
 */
using UnityEngine;

public class CameraUpsideDown : MonoBehaviour {


    public float resetCamTime = 3f;

    public static bool setCam;


   


    void OnTriggerExit(Collider col)
    {

        setCam = true;
        Invoke("ResetCam", resetCamTime);

    }
	
	void Update () {
		
	}


    void ResetCam() {


        setCam = false;
    }
}
