/*
 * Runs a valet handover. A collider tagged parkingboy entering this trigger brings up a dialogue.
 * Its OK button hides the player, path and arrow and shows a parking camera with characters and a
 * key swap. After 3 seconds, the camera and exit-car control pass to the parking boy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class ParkingboyScript : MonoBehaviour {

    public GameObject fakeparkingboy;

    public GameObject parkingboyoriginal;
    public GameObject myplayer;

    public GameObject parkingboydialouge;
    public GameObject parkingboycamerapivot;

    public GameObject parkingboypath;
    public GameObject finalparkingpath;
    public GameObject parkingboyoriginalcom;
    public GameObject arrow;
    public GameObject parkingcharacters;
    public GameObject parkingcamera;
    public GameObject maincamerahandle;

    public GameObject businessmankey;
    public GameObject valletboykey;



    void Start () {
		
	}
	
    void OnTriggerEnter(Collider other)
    {
        // Checks the tag of the first collider found on the entering object or its children, which
        // need not be the collider that entered.
        if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals("parkingboy"))
        {
            parkingboydialouge.SetActive(true);
            print("parking boy is here");

        }
    }
    public void parkingboyokbuttonclicked()
    {
        parkingcharacters.SetActive(true);
        StartCoroutine(keychange());
        parkingcamera.SetActive(true);
        parkingboydialouge.SetActive(false);
        fakeparkingboy.SetActive(false);
        myplayer.SetActive(false);
        parkingboypath.SetActive(false);
        arrow.SetActive(false);
        // Disabling this trigger and the hotel parking trigger keeps the handover from starting
        // again.
        GetComponent<BoxCollider>().enabled = false;
        FindObjectOfType<HotelParkingScript>().gameObject.GetComponent<BoxCollider>().enabled = false;
        maincamerahandle.SetActive(false);
        Invoke("parkingboyscripthandler",3f);

    }

    IEnumerator keychange()
    {
        businessmankey.SetActive(true);
     
        // The businessman's key shows for 1.2 s, then the valet's key replaces it.
        yield return new WaitForSeconds(1.2f);
        businessmankey.SetActive(false);
        valletboykey.SetActive(true);

    }

    public void parkingboyscripthandler()
    {


        parkingcamera.SetActive(false);
        maincamerahandle.SetActive(true);
        parkingcharacters.SetActive(false);
        parkingboyoriginal.SetActive(true);


        // From here the vehicle camera follows the parking boy's pivot, and ExitCarScript controls
        // the parking boy instead of the player.
        FindObjectOfType<EVP.VehicleCameraController>().target = parkingboycamerapivot.transform;
                finalparkingpath.SetActive(true);
        FindObjectOfType<ExitCarScript>().player = parkingboyoriginal;
        FindObjectOfType<ExitCarScript>().playerCom = parkingboyoriginalcom;
    }
}
