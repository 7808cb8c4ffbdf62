using UnityEngine;
using SWS;

/// <summary>
/// This example will allow you full control of the demo character 
/// via the right/left keys for forward/backward
/// </summary>
public class PathInputDemo : MonoBehaviour {

    //our move script
    minimalMove move;
    //our animation controller
    Animator animator;

	/// <summary>
	/// The tween must be started once for GetPointOnPath to work. It then stays paused, and
	/// position is driven from progress instead.
	/// </summary>
	void Start () {
        //get required scripts
        animator = GetComponent<Animator>();
        // Animator and minimalMove must both be on this object.
        move = GetComponent<minimalMove>();

        //start the movement
        move.StartMove();
		//pause input for now
		move.Pause();
		//set starting position
        progress = 0f;
	}

    /// <summary>
    /// Current transform progress
    /// </summary>
    public float progress;

    /// <summary>
    /// MovementSpeed multiplier
    /// </summary>
    public float speedMultiplier = 10f;

	/// <summary>
	/// Clamp01 returns exactly 0 or 1 at the ends, so the exact comparison in the animation check
	/// finds the path ends.
	/// </summary>
	void Update () {

        // speedMultiplier is a percentage of the path per second: 10 gives 0.1 per second, so a
        // full run takes 10 s.
        float speedMultiplication = speedMultiplier / 100;

        //Work forward
        if (Input.GetKey("right"))
        {
            //increase progress
            progress += Time.deltaTime * speedMultiplication;
            //limit 0 to 1
            progress = Mathf.Clamp01(progress);

            //move
			transform.position = move.tween.GetPointOnPath(progress);

            //rotate
		    if (move.orientToPath == minimalMove.OrientToPathType.to3D)
		    {
                //we are calculating everything manually so we need to 
                //make sure lookAhead works even when its set to 0 in inspector
                float lookAhead = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
                // Near the end the look target clamps to 1, so at progress 1 it is the current
                // point.
                transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + lookAhead)));
		    }
        }

        //Work backward
        if (Input.GetKey("left"))
        {
            //decrase progress
            progress -= Time.deltaTime * speedMultiplication;
            //limit 0 to 1
            progress = Mathf.Clamp01(progress);

            //move
			transform.position = move.tween.GetPointOnPath(progress);

            //rotate
            if (move.orientToPath == minimalMove.OrientToPathType.to3D)
            {
                // Uses the same 0.01 minimum as moving forward.
                float lookAhead = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
                //we are moving backwards so we need to invert the check
                lookAhead = -lookAhead;
                // Looking at a point behind means the character faces the way it is moving.
                transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + lookAhead)));
            }
        }

        //animation check
        if(Input.GetKey("right") || Input.GetKey("left"))
        {
            //only animate when NOT at start/end
            if (progress != 0f && progress != 1f)
                animator.SetFloat("Speed", move.speed);
            else
                animator.SetFloat("Speed", 0f);
        }
        else
            animator.SetFloat("Speed", 0f);
    }
}
