// Stand-in for the ads plug-in's demo script: no ad network. ShowInterstitial logs and counts each request.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int interstitialsAsked;

    public void ShowInterstitial()
    {
        interstitialsAsked++;
        Debug.Log("Interstitial asked for");
    }
}
