using UnityEngine;

/// <summary>
/// Marks the hotel's parking trigger; ParkingboyScript finds it to disable its BoxCollider.
/// </summary>
public class HotelParkingScript : MonoBehaviour {

}
