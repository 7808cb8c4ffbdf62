using UnityEngine;

/// <summary>
/// Holds who counts as the player when leaving the car; ParkingboyScript hands it the valet.
/// </summary>
public class ExitCarScript : MonoBehaviour {

    public GameObject player;
    public GameObject playerCom;
}
