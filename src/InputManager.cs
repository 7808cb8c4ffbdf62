/*
 * Turns on-screen button events into two smoothed values, accerlate and rotation, which other
 * scripts read. The button methods only set flags. Update ramps the values from those flags each
 * frame. ResetFlags drops steering.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    public float accerlate;
    public float rotation;
    private bool rightButton;
    private bool leftButton;


    //adjustable inputs
    public float accerlateAmount = 4f;
    public float turnSpeed = 3f;
    private float rotateAmount = 3f;


    private bool RaceDown;

    void Start()
    {
    }

    void Update()
    {

        // Steering grows at turnSpeed per second while held. The limit is checked before adding,
        // so it can pass ±rotateAmount by one frame's step.
        if (rotation <= rotateAmount && rightButton)
        {
            rotation += Time.deltaTime * turnSpeed;
        }

        if (rotation >= -rotateAmount && leftButton)
        {
            rotation -= Time.deltaTime * turnSpeed;
        }

        // While held, throttle climbs 0.5 per second toward accerlateAmount. Once released, it
        // falls 3 per second until it is below 0.1. For example, a throttle of 4 takes about 1.3 s
        // to drain.
        if (accerlate <= accerlateAmount && RaceDown)
        {
            accerlate += Time.deltaTime * 0.5f;
        }else
        if (accerlate >= 0.1 && RaceDown == false)
        {
            accerlate -= Time.deltaTime * 3;
        }

    }


    public void RightButtonDown()
    {
        rightButton = true;
    }

    public void LeftButtonDown()
    {
        leftButton = true;
    }

    /// <summary>
    /// Clears both steering flags and snaps rotation straight to zero. Throttle state is left as it
    /// is.
    /// </summary>
    public void ResetFlags()
    {

        rightButton = false;
        leftButton = false;
        rotation = 0f;

    }



    public void AccerlateCar()
    {
        RaceDown = true;
    }

    public void ResetAccerlateCar()
    {
        RaceDown  = false;
    }

}
