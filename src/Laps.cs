/*
 * Shows the lap count stored under the laps key as "n/3", after Awake resets it to zero. A
 * negative count is shown as positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Laps : MonoBehaviour {

    float laps;

	float minSpeed;
	
    float finalAngle;

    public Text lapsText;

    float maxSpeed =100;

    float minangle = 75;
    float maxAngle = -160;

    void Awake()
    {

        PlayerPrefs.SetInt("laps",0);

    }

    private void Update()
    {   
        laps = PlayerPrefs.GetInt("laps");

        if (laps < 0)
        {

            laps = laps * -1; 
        }  

        lapsText.text =( (int)laps) + "/3";

        finalAngle =laps / maxSpeed * maxAngle * 0.5f;
    }



}
