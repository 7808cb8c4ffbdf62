/*
 * Shows the race place stored under myPos as "n/4", but only in mode 3; other modes show "...".
 * Awake seeds place 4 and reads the mode once, so a later mode change is not seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPosition : MonoBehaviour {

    float place;

    float minSpeed;

    float finalAngle;

    public Text lapsText;

    float maxSpeed = 100;

    float minangle = 75;
    float maxAngle = -160;

    int mode;
    void Awake()
    {

        PlayerPrefs.SetInt("myPos", 4);
        mode = PlayerPrefs.GetInt("SelectedMode");
    }

    private void Update()
    {
        if (mode == 3)
        {
            place = PlayerPrefs.GetInt("myPos");

            if (place < 0)
            {

                place = place * -1;
            }

            lapsText.text = ((int)place) + "/4";

            finalAngle = place / maxSpeed * maxAngle * 0.5f;
        }
        else
        {

            lapsText.text = "...";

        }
    }



}
