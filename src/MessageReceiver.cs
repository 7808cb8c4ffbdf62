using System.Collections;
using UnityEngine;

/// <summary>
/// This is an example script which receives Messages
/// via SMS SendMessageEvent
/// </summary>
public class MessageReceiver : MonoBehaviour
{
    //example one
    void MyMethod()
    {
    }

    //example two
    void PrintText(string text)
    {
        //not very impressive message
        Debug.Log(text);
    }

    //example three - our customized movement script
    void RotateSprite(float newRot)
    {
        //store current rotation
        Vector3 vector = transform.eulerAngles;
        vector.y = newRot;//or z for our top-down game

        //actually rotate the object
        transform.eulerAngles = vector;
    }

    /* you may consider using IEnumerators for some gameplay mechanics
     * eg. navAgents which need path recalculations often
     * or temporarly altering an object
     * some examples are given here
     */

    /// <summary>
    /// Sets a new navMove target
    /// </summary>
    /// <param name="target"></param>
    IEnumerator SetDestination(Object target)
    {
        // target and movement referencess
        UnityEngine.NavMeshAgent agent = GetComponent<UnityEngine.NavMeshAgent>();
        // Needs a NavMeshAgent and a navMove on this object. The cast below throws if target is
        // not a GameObject.
        SWS.navMove myMove = GetComponent<SWS.navMove>();
        //target has to be gameObject
        GameObject tar = (GameObject) target;

        //make sure movement is running
        myMove.Pause(false);
        //temporarly change speed
        myMove.ChangeSpeed(4f);

        //calculate new path to the target
        agent.SetDestination(tar.transform.position);

        //wait until path is calculated
        while (agent.pathPending)
            yield return null;

        //wait until path is finished
        float remain = agent.remainingDistance;
        // remainingDistance is Infinity until it is known, so the loop keeps waiting. It ends only
        // within stopping distance on a complete path, and never ends if the target stays
        // unreachable.
        while (remain == Mathf.Infinity || remain - agent.stoppingDistance > float.Epsilon
                || agent.pathStatus != UnityEngine.NavMeshPathStatus.PathComplete)
        {
            remain = agent.remainingDistance;
            yield return null;
        }

        //4s at target
        yield return new WaitForSeconds(4f);

        //change speed back to default
        myMove.ChangeSpeed(1.5f);
        //move back to origin
        //we made sure this is set as target already
        myMove.Resume();
    }


    /// <summary>
    /// Activate for 6seconds
    /// </summary>
    /// <param name="target"></param>
    IEnumerator ActivateForTime(Object target)
    {
        //target activate for time
        //store as Gameobject for easier usage
        GameObject tar = (GameObject)target;
        //set active
        tar.SetActive(true);
        //wait
        yield return new WaitForSeconds(6f);
        //disable again
        tar.SetActive(false);
    }
}
