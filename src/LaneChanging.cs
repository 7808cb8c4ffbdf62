/*
 * Drives the player car in a lane race. Each physics step reads throttle from the InputManager
 * found by name, sets the rigidbody's forward velocity directly, yaws the car and handles
 * knockback after side or enemy hits. Update burns fuel, ramps a nitro multiplier and the camera
 * field of view, and writes race position and fuel to PlayerPrefs for HUD scripts. Timed states
 * are flags that Invoke calls clear later: auto turns after TurnCollider triggers, nitro after
 * pickups and the kinematic lock after collisions. Race place comes from named triggers on rival
 * cars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaneChanging : MonoBehaviour {

    

    public InputManager inputManager;

    /// <summary>
    /// Both arrays pair by index 0 to 3. Each wheel collider's pose is copied to the tire mesh at
    /// the same index, so each array needs four entries.
    /// </summary>
    public  WheelCollider[] wheelColliders = new WheelCollider[4];
    public  Transform[] tireMeshes = new Transform[4];

    public float accerlateAmount = 10f;
    public float turnSpeed = 5f;
    public float resetSpeed = 150f;

    public GameObject failtext;

    /// <summary>
    /// Set by a TurnCollider trigger and cleared 0.5 s later by ResetInvokeAutoTurn. While it is
    /// set, AutoTurn yaws the car.
    /// </summary>
    private bool turnAuto;
    private bool upButtonDown;
    /// <summary>
    /// Set by a collision and cleared by ResetIsKinematic. IsKinematicFunction copies it onto the
    /// rigidbody each physics step.
    /// </summary>
    private bool isKinematic;
    private bool pushCarAfterHit;
    private bool youlost;
    private bool nozFlag;

    private float autoTurnDirection;
    /// <summary>
    /// Nitro speed multiplier. It is 1 normally, jumps to 1.3 on a pickup and eases back in Update.
    /// </summary>
    private float nozVal = 1;

    private float accerlate;
    private float vertical;
    private float horizontal;
    private float resetAngle;
    /// <summary>
    /// Starts full with each race. It is refilled to 100 on a pickup and when the tank runs dry.
    /// </summary>
    private float fuel = 100;
    private int pushDirection = 1;
    /// <summary>
    /// Race place that PlayerPosition shows through the myPos key. It starts at 4 and drops as the
    /// car passes rival triggers.
    /// </summary>
    private int playerPos = 4;

    private Rigidbody car_RB;

    private Vector3 velocity = Vector3.zero;
    private Vector3 eulerAngleVelocity;
    private Vector3 pos;
    private Quaternion rot;
    private Quaternion turn;

    private GameObject noz;

    private Light dLight;

    private Camera cam;

	public AudioSource engineAudio,nitroSound,fuelSound;

    //sound speed ranges
	private float gearOne = 10f;
	/// <summary>
	/// Forward speeds at which CarSounds steps up engine pitch and volume. They are checked from
	/// gearFour down.
	/// </summary>
	private float gearTwo = 25f;
	private float gearThree = 35f;
	private float gearFour = 50f;



    //awake
    void Awake()
    {
        // The scene needs objects with these exact names and components. GameObject.Find returns
        // null otherwise, and Awake throws before the car can move.
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
        dLight = GameObject.Find("Directional light").GetComponent<Light>();

        car_RB = GetComponent<Rigidbody>();

        // The first AudioSource on this object becomes the engine sound, replacing any engineAudio
        // set in the Inspector. It starts at idle pitch and volume.
        engineAudio  = GetComponent<AudioSource>();
        engineAudio.Play();
        engineAudio.pitch = 0.2f;
        engineAudio.volume = 0.2f;

    }


    //all tires animations with colliders
    void TireMeshes_Rotation_Position() {

        //Rotating all tires
        for (int i = 0; i < 4; ++i)
        {

            // GetWorldPose gives the wheel's suspension position and spin, so the visible tire
            // follows the physics wheel.
            wheelColliders[i].GetWorldPose(out pos, out rot);

            tireMeshes[i].position = pos;
            tireMeshes[i].rotation = rot;

        }



    }




    void Start()
    {
       
            vertical = 0;
            horizontal = 0;

    }




    void FixedUpdate () {


        //Flip stop
        car_RB.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);

        //wheel rotations
        TireMeshes_Rotation_Position();

        SpeedAccerlateTimer();

        PushCarAfterHit();

        // GetInput must run before MoveCar and TurnCar, which use this step's vertical and
        // horizontal. IsKinematicFunction runs after the move and may lock the body for the next
        // step.
        GetInput();
        MoveCar();
        TurnCar();
        IsKinematicFunction();
        AutoTurn();

        PlayerCarTurnReset();
        CarSounds();
        // Stores the forward speed set this step under mySpeed.
        PlayerPrefs.SetFloat("mySpeed", velocity.z);
    }




    void Update() {
        // Written every frame so PlayerPosition reads the current place.
        PlayerPrefs.SetInt("myPos", playerPos);
        ReduceFuel();

        // While nitro is on, field of view widens by 5 per frame until it passes 100. For example,
        // 60 reaches 105 in nine frames. The nitro sound is restarted on each of those frames.
        if (cam.fieldOfView < 101 && nozFlag)
        {

            cam.fieldOfView += 5;
            nitroSound.Play();

        }

        // nozVal multiplies speed in GetInput. Child index 1 of this car is shown only while
        // boosting, so the child order matters.
        if (nozVal <= 1.3f && nozFlag)
        {

            // Boost climbs 0.1 per second to just over 1.3. Once nitro ends, it eases back 0.2 per
            // second.
            nozVal += Time.deltaTime * 0.1f;

            gameObject.transform.GetChild(1).gameObject.SetActive(true);

        }
        else if (nozVal >= 1f && !nozFlag)
        {

            nozVal -= Time.deltaTime * 0.2f;
            gameObject.transform.GetChild(1).gameObject.SetActive(false);

            // While nozVal is still at least 1, the view narrows by 5 per frame as long as it is
            // above 59. Starting from 105, it settles at 55.
            if (cam.fieldOfView > 59)
            {

                cam.fieldOfView -= 5;
                nitroSound.Stop();
            }
        }

    }



    void ReduceFuel() {
        // Fuel drains 2 units per second, so a full tank of 100 lasts 50 seconds without a pickup.
        fuel -= Time.deltaTime * 2f;
        PlayerPrefs.SetFloat("myFuel", fuel);
        // youlost is never cleared here, so the failure steps run once per car instance. The ad
        // follows 0.5 s later and the game-over screen 2.5 s later.
        if (fuel <= 0 && youlost == false) {
          print("YouLost");
            youlost = true;
            fuel = 100;
            GameObject.Find("Gameplay Handler").GetComponent<GameplayScript>().HideGameButtons();
            failtext.SetActive(true);
            Invoke("ShowAd", 0.5f);
            Invoke("GameFailed", 2.5f);

        }
    }
    void ShowAd()
    {
        // Looks up the ads object when the timer fires, so it must exist in the scene then.
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
    }
    void GameFailed()
    {

        FindObjectOfType<GameplayScript>().HideGameButtons();
        FindObjectOfType<GameplayScript>().ShowGameOver();
    }



    void PlayerCarTurnReset() {

        // Copies the static angle shared by every ResetCollider as the target heading for
        // TurnReset.
        resetAngle = ResetCollider.angle;
    
    }


    void GetInput() {
   
        // Throttle is scaled by 10, accerlateAmount and the nitro multiplier. For example,
        // throttle 4 with accerlateAmount 10 and nitro 1.3 gives 4 × 10 × 10 × 1.3 = 520.
        vertical = inputManager.accerlate * 10 * accerlateAmount * nozVal ;
        // Keyboard steering and the on-screen steering from InputManager are added, so both work
        // together.
        horizontal = Input.GetAxis("Horizontal") * turnSpeed + inputManager.rotation;

    }

    void MoveCar()
    {
        // Only the local forward part is set, and x and y stay zero. TransformDirection turns it
        // into world velocity along the heading, which replaces any sideways motion each step.
        velocity.z =vertical;
        car_RB.velocity = transform.TransformDirection(velocity);
       

    }

    void TurnCar() {

        // The car yaws only while it has throttle, so a stopped car cannot turn in place. Each
        // step turns horizontal × 20 × deltaTime degrees.
        if (vertical != 0)
        {

            float t = horizontal * 20 * Time.deltaTime;
            Quaternion turnX = Quaternion.Euler(0f, t, 0f);
            car_RB.MoveRotation(car_RB.rotation * turnX);
        }
    }

    /// <summary>
    /// With no steering input, turns the heading back toward straight. When resetAngle is 0, it
    /// corrects yaw between 1 and 60 degrees or between 300 and 359. Otherwise it turns toward
    /// resetAngle until within 1 degree.
    /// </summary>
    void TurnReset() {

        if (horizontal == 0)
        {
           
            Debug.Log(transform.eulerAngles.y);

            if (resetAngle == 0f)
            {
                if (transform.eulerAngles.y > 1 && transform.eulerAngles.y < 60)
                {
                    float t = -resetSpeed * Time.deltaTime;
                    Quaternion turnX = Quaternion.Euler(0f, t, 0f);
                    car_RB.MoveRotation(car_RB.rotation * turnX);
                }
                else
                if (transform.eulerAngles.y < 359 && transform.eulerAngles.y > 300)
                {
                    float t = resetSpeed * Time.deltaTime;
                    Quaternion t1 = Quaternion.Euler(0f, t, 0f);
                    car_RB.MoveRotation(car_RB.rotation * t1);
                }


            }else
            if (resetAngle != 0f)
            {
                if (transform.eulerAngles.y > resetAngle + 1)
                {

                    float t = -resetSpeed * Time.deltaTime;
                    Quaternion t1 = Quaternion.Euler(0f, t, 0f);
                    car_RB.MoveRotation(car_RB.rotation * t1);
                }
                else
                if (transform.eulerAngles.y < resetAngle - 1)
                {

                    float t = resetSpeed * Time.deltaTime;
                    Quaternion t1 = Quaternion.Euler(0f, t, 0f);
                    car_RB.MoveRotation(car_RB.rotation * t1);

                }

            }


        }
    }

    /// <summary>
    /// While turnAuto is set, the car yaws at resetSpeed toward the side given by autoTurnDirection.
    /// At 150 over the 0.5 s window, that is about 75 degrees.
    /// </summary>
    void AutoTurn() {

        if (turnAuto)
        {

            // Like TurnCar, this needs nonzero vertical, so a stopped car is not turned.
            if (autoTurnDirection == -1 && vertical != 0)
            {
                Debug.Log("I am Here at -1");
                float t = -resetSpeed * Time.deltaTime;
                Quaternion turnX = Quaternion.Euler(0f, t, 0f);
                car_RB.MoveRotation(car_RB.rotation * turnX);
            }
            else
            if (autoTurnDirection == 1 && vertical != 0)
            {
                Debug.Log("I am Here at +1");
                float t = resetSpeed * Time.deltaTime;
                Quaternion turnX = Quaternion.Euler(0f, t, 0f);
                car_RB.MoveRotation(car_RB.rotation * turnX);
            }


        }

    }

    void OnTriggerEnter(Collider trigger) {


        if (trigger.transform.tag == "TurnCollider" )
        {
            // The direction comes from the ResetCollider on the trigger that was hit.
            autoTurnDirection = trigger.GetComponent<ResetCollider>().turn ? 1f : -1f;
            Debug.Log(autoTurnDirection);
            // Disabling the trigger stops it from firing again for this car.
            trigger.gameObject.SetActive(false);
            turnAuto = true;
            Invoke("ResetInvokeAutoTurn", 0.5f);
        }


        // Each rival has a back and a front trigger. Passing the back trigger sets the place
        // behind that rival, and passing the front trigger sets the place ahead. For example,
        // crossing car9_front means first place.
        if (trigger.transform.name == "car5_back")
        {

            playerPos = 4;

        }

        if (trigger.transform.name == "car5_front")
        {

            playerPos = 3;

        }

        if (trigger.transform.name == "car7_back")
        {

            playerPos = 3;

        }

        if (trigger.transform.name == "car7_front")
        {

            playerPos = 2;

        }

        if (trigger.transform.name == "car9_back")
        {

            playerPos = 2;

        }

        if (trigger.transform.name == "car9_front")
        {

            playerPos = 1;

        }


    }



    /// <summary>
    /// Flashes the scene light between 1.4 and 3 in 0.1 s steps, about 0.6 s in all, and ends at
    /// 1.4.
    /// </summary>
    IEnumerator BlinkLight()
    {

    
        dLight.intensity = 1.4f;
        yield return new WaitForSeconds(.1f);
        dLight.intensity = 3f;
        yield return new WaitForSeconds(.1f);
        dLight.intensity = 1.4f;
        yield return new WaitForSeconds(.1f);
        dLight.intensity = 3f;
        yield return new WaitForSeconds(.1f);
        dLight.intensity = 1.4f;
        yield return new WaitForSeconds(.1f);
        dLight.intensity = 3f;
        yield return new WaitForSeconds(.1f);
        dLight.intensity = 1.4f;
    

    }




    void OnTriggerExit(Collider trigger)
    {

        // Pickups act on trigger exit, so they take effect once the car has passed through.
        if (trigger.transform.tag == "Fuel")
        {
            
         
            fuel = 100;
            fuelSound.Play();
            StartCoroutine(BlinkLight());

      
        }


        if (trigger.transform.tag == "NOZ")
        {

            // nozFlag drives the ramp and camera effects in Update, while nozVal jumps straight to
            // full boost.
            nozFlag = true;
            nozVal = 1.3f;
            // A second pickup cancels the pending reset, so the boost lasts 8 s from the last pickup.
            CancelInvoke("ResetNOZVal");
            Invoke("ResetNOZVal", 8f);

            Debug.Log("NOZ");
        }

    }

    void ResetNOZVal() {
        nozFlag = false;
    }



    void ResetInvokeAutoTurn() {

        turnAuto = false;
    }

  

    void SpeedAccerlateTimer() {

        // The up arrow state is latched from key-down and key-up events.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {

            upButtonDown = true;
        }
        else
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {

            upButtonDown = false;
        }



        // This local throttle rises 1 per second up to accerlateAmount while the key is held and
        // falls 3 per second otherwise.
        if (accerlate <= accerlateAmount && upButtonDown  )
        {
            accerlate += Time.deltaTime;

        }

        if (accerlate >= 0 && upButtonDown == false)
        {
            accerlate -= Time.deltaTime * 3;

        }

    }

    /// <summary>
    /// Speeds are checked from the highest gear down, so the first threshold met wins. For example,
    /// speed 30 matches gearTwo (25) and gives pitch 0.35 and volume 0.27.
    /// </summary>
    void CarSounds()
	{
		//Switching the sound threshold based on vehicle speed
		if (velocity.z >= gearFour)
		{
			engineAudio.pitch = 0.45f;
			engineAudio.volume = 0.35f;
		}
		else
		if (velocity.z >= gearThree)
		{
			engineAudio.pitch = 0.4f;
			engineAudio.volume = 0.3f;
		}
		else
		if (velocity.z >= gearTwo)
		{

			engineAudio.pitch = 0.35f;
			engineAudio.volume = 0.27f;
		}
		else
		if (velocity.z >= gearOne)
		{

			engineAudio.pitch = 0.32f;
			engineAudio.volume = 0.25f;
		}
		else
		if (velocity.z >= 0.2f)
		{

			engineAudio.pitch = 0.27f;
			engineAudio.volume = 0.2f;
		}
		else
		{

			engineAudio.pitch = 0.2f;
			engineAudio.volume = 0.2f;
		}

	}






    void OnCollisionEnter(Collision col) {


        // Side hits lock the body for 1 s and push it away from the wall. Enemy hits lock it for
        // 0.2 s with no sideways push. Each hit zeroes throttle and ends nitro.
        if (col.transform.tag == "LeftSideCollider")
        {

            Debug.Log("LeftSideCollider");

            isKinematic = true;
            pushDirection = -1;
            inputManager.accerlate = 0;
            nozFlag = false;
            Invoke("ResetIsKinematic", 1f);
        }
        else
        if (col.transform.tag == "RightSideCollider")
        {

            Debug.Log("RightSideCollider");
            isKinematic = true;
            pushDirection = 1;
            inputManager.accerlate = 0;
            nozFlag = false;
            Invoke("ResetIsKinematic", 1f);
        }else
        if (col.transform.tag == "Enemy")
        {
            Debug.Log(col.transform.tag);
            nozFlag = false;
            isKinematic = true;
            pushDirection = 0;
            inputManager.accerlate = 0;

            Invoke("ResetIsKinematic", .2f);
        }


    }


    void ResetIsKinematic() {

        isKinematic = false;

    }

    /// <summary>
    /// Runs every physics step. While locked, the rigidbody is kinematic, the local throttle is
    /// zeroed and a push is requested.
    /// </summary>
    void IsKinematicFunction() {

        if (isKinematic)
        {
            Debug.Log("***");
            car_RB.isKinematic = true;
            accerlate = 0;
            pushCarAfterHit = true;

        }else
        if (isKinematic == false)
        {

            car_RB.isKinematic = false;

        }

    }
    void PushCarAfterHit() {

        if (pushCarAfterHit)
        {
            Debug.Log ("Rotate");

            // A right-side hit moves the car 0.2 to its left each step, and a left-side hit moves
            // it to its right. Direction 0 leaves the position as it is.
            if (pushDirection == 1)
            {
                car_RB.MovePosition(transform.position + (transform.right * -0.2f));

            }
            else
            if (pushDirection == -1)
            {
                car_RB.MovePosition(transform.position + (transform.right * 0.2f));
            }else
            {

                car_RB.MovePosition(transform.position + (transform.right  * 0));

            }

            // A reset is queued on every step the push runs. The first one to fire clears the
            // flag, but IsKinematicFunction sets it again while the lock lasts.
            Invoke("ResetFlagPushCarAfterHit",.8f);


        }

    }
    void ResetFlagPushCarAfterHit() {

        pushCarAfterHit = false;


    }



}
