using UnityEngine;
using EVP;
public class OffRoundAngle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

   void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("sitcar"))
        {
          
            // Sets the follow camera height when a "sitcar" object enters; nothing here restores
            // it.
            FindObjectOfType<VehicleCameraController>().smoothFollowSettings.height = 2.81f;
        }
    }
}
