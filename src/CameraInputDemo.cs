using SWS;
using UnityEngine;

/// <summary>
/// ExampleScript
/// </summary>
public class CameraInputDemo : MonoBehaviour {

    /// <summary> The SWS movement script </summary>
    SWS.splineMove myMove;

    /// <summary> The demo information text </summary>
    public string infoText = "Welcome to this customized input example";
	
    /// <summary>
    /// Sets up the necessary components 
    /// and prepare the situation
    /// </summary>
    void Start()
    {
        //get the splineMove script
        myMove = gameObject.GetComponent<splineMove>();
        //start the movement
        //this needs to be done first! the tween is not prepared otherwise
        myMove.StartMove();
        //pause for now
        myMove.Pause();
    }

    /// <summary>
    /// Input is read only while paused, so pressing Up during movement does nothing.
    /// </summary>
    void Update()
    {
        //customized user input 
        //only move on when the tween is defined, and it is paused
        if (myMove.tween == null || !myMove.tween.isPaused)
            return;

        //resume on up key pressed
        if (Input.GetKeyDown(KeyCode.UpArrow))
            myMove.Resume();
    }


    /// <summary>
    /// OnGUI can run several times per frame. The 150 × 100 box sits flush with the right edge with
    /// its top at mid-height; on 1920 × 1080 it starts at (1770, 540).
    /// </summary>
    void OnGUI()
    {
        //only show GUI when paused
        if (myMove.tween != null && !myMove.tween.isPaused)
            return;

        //make a "background box"
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);

        //add text
        Rect textRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(textRect, infoText);
    }


    /// <summary>
    /// Sets the hud text
    /// </summary>
    /// <param name="text">The text to display</param>
    public void ShowInformation(string text)
    {
        // The new text appears on the next OnGUI pass.
        infoText = text;
    }
}
