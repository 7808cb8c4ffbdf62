/*
 * Leaving this trigger spins camRotation around its vertical axis at rotateSpeed degrees per
 * second, in a random direction, for 3 seconds. The static isCar flag stays set during the spin.
 * TimeLapse then stops the spin and sets Time.timeScale back to 1 if it is below 1.
 */
using UnityEngine;

public class RampCamera : MonoBehaviour {

    public GameObject camRotation;

    public static bool isCar = false;

    bool rotateCam;

    int spinDirection;

    public float rotateSpeed = 140;

    void Awake()
    {



    }


	void Update () {

        if (rotateCam)
        {
            if (spinDirection == 0)
            {

                camRotation.transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
            }
            else
            if (spinDirection == 1)
            {

                camRotation.transform.Rotate(Vector3.up * -Time.deltaTime *rotateSpeed);
            }


        }

    }

    void OnTriggerExit(Collider col)
    {

        // Integer Random.Range excludes its maximum, so spinDirection is 0 or 1.
        spinDirection = Random.Range(0, 2);

        CameraEffects();

    }

    void CameraEffects() {

        rotateCam = true;
        isCar = true;
        Invoke("TimeLapse", 3f);

    }
    void TimeLapse() {

        isCar = false;
        rotateCam = false;
        if (Time.timeScale < 1) {

            Time.timeScale = 1f;

        }





    }

}
