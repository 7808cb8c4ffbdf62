/*
 * Menu button handlers. Each mode button stores its mode number (1, 2 or 3) under SelectedMode and
 * loads LevelSelection. The back button shows an interstitial ad and loads MainMenu.
 */
using UnityEngine;

public class ModeSelectionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void  FreeModeClicked()
    {
        PlayerPrefs.SetInt("SelectedMode", 1);

		// The click sound is played after the scene load is requested. It comes from an object
		// named buttonclick, which must exist in the scene.
		Application.LoadLevel("LevelSelection");
	
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
    }

	public void  TimeTrialModeClicked()
	{
		PlayerPrefs.SetInt("SelectedMode", 2);

		Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

    }

	public void ArcadeModeClicked()
	{
		PlayerPrefs.SetInt("SelectedMode", 3);

		Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

    }

    public void backbuttonclicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("MainMenu");
    }
}
