/*
 * After a car leaves this trigger tilted, rolls playerCar back at 50 degrees per second for one
 * second. rotation.z is a quaternion component, and the static flag is shared by every instance.
 */
using UnityEngine;

public class ResetCarRoration : MonoBehaviour {

    public Transform playerCar;
    static bool resetCar;

    void Awake()
    {



    }


	void Update () {


        if (resetCar)
        {


            if (playerCar.transform.rotation.z != 0f)
            {

              

                playerCar.transform.Rotate(Vector3.back * Time.deltaTime *50);
            }


        }


	}

    void OnTriggerExit(Collider col) {

      



        if (playerCar.transform.rotation.z != 0f)
        {

            resetCar = true;

            Invoke("ResetBool" , 1.0f);


        }


    }

    void ResetBool() {

        resetCar = false;

    }

}
