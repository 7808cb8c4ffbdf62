using UnityEngine;
using UnityEngine.UI;

public class Laps : MonoBehaviour {

    float BusLaps;

	float minSpeed;
	
    float finalAngle;

    public Text lapsText;

    float maxSpeed =100;

    float minangle = 75;
    float maxAngle = -160;

    void Awake()
    {

        // Clears the stored lap count each time this scene loads.
        PlayerPrefs.SetInt("laps",0);

    }

    private void Update()
    {   
        // Shown as a whole number out of 3, so a negative stored count displays as its absolute
        // value.
        BusLaps = PlayerPrefs.GetInt("laps");

        if (BusLaps < 0)
        {

            BusLaps = BusLaps * -1; 
        }  

        lapsText.text =( (int)BusLaps) + "/3";

        finalAngle =BusLaps / maxSpeed * maxAngle * 0.5f;
    }



}
