/*
 * Each frame, sets the static resetVal to 1 or -1 from this instance's turn flag. With several
 * instances, the last one updated wins.
 */
using UnityEngine;

public class ResetCollider : MonoBehaviour {

    public static float resetVal = 0;

    public  bool turn;
    public static float angle;

    public  BoxCollider BC;

    void Awake()
    {

        BC = GetComponent<BoxCollider>();

    }

    void Update() {


        if ( turn)
        {

            resetVal = 1f;
        }else
        if (!turn)
        {
            resetVal = -1f;
        }


       
    }

  
}
