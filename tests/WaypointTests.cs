/*
 * Runs the waypoint movers and their demo and message scripts on a three-point path that goes 10
 * along x, then 10 along z, 20 units in all. The tests drive input with Engine.Hold and Release
 * and advance time with Frames.Run and Engine.Step. They read the GUI calls recorded in GUI.drawn.
 * AssertAt compares positions within 0.01, so small movement error does not fail a check.
 */
using System.IO;
using SWS;
using UnityEngine;
using Xunit;

public class WaypointTests
{
    static readonly Vector3[] path = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10) };

    public WaypointTests() => Engine.Reset();

    static void AssertAt(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, was {actual}");

    [Fact]
    public void CameraDemoWaitsPausedWithItsInfoBoxUntilUp()
    {
        GameObject walker = new GameObject("Walker");
        splineMove move = walker.AddComponent<splineMove>();
        move.waypoints = path;
        CameraInputDemo demo = walker.AddComponent<CameraInputDemo>();

        // The demo starts the tween paused at the first point, with its info box drawn.
        Frames.Run(0.5f);
        Assert.True(move.tween.isPaused);
        AssertAt(path[0], walker.transform.position);
        Assert.Contains(("Box", new Rect(1770, 540, 150, 100), ""), GUI.drawn);
        Assert.Contains(("Label", new Rect(1790, 550, 110, 90), demo.infoText), GUI.drawn);
        // The new text appears on the next frame's label.
        demo.ShowInformation("Press Up");
        Engine.Step(0.1f);
        Assert.Contains(("Label", new Rect(1790, 550, 110, 90), "Press Up"), GUI.drawn);

        // One 0.1 s press of Up unpauses the tween; a second later the walker is halfway along the
        // first 10-unit leg and the box is no longer drawn.
        Engine.Hold(KeyCode.UpArrow);
        Engine.Step(0.1f);
        Engine.Release(KeyCode.UpArrow);
        Frames.Run(1);
        Assert.False(move.tween.isPaused);
        AssertAt(new Vector3(5, 0, 0), walker.transform.position);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void PathDemoWalksWithTheKeysFacingTheWayOfTravel()
    {
        GameObject walker = new GameObject("Walker");
        minimalMove move = walker.AddComponent<minimalMove>();
        move.waypoints = path;
        move.orientToPath = minimalMove.OrientToPathType.to3D;
        Animator animator = walker.AddComponent<Animator>();
        PathInputDemo demo = walker.AddComponent<PathInputDemo>();

        Engine.Hold(KeyCode.RightArrow);
        Frames.Run(1);
        // Progress is the share of the 20-unit path: 0.1 after a second is 2 units, matching the
        // position.
        Assert.Equal(0.1f, demo.progress, 3);
        AssertAt(new Vector3(2, 0, 0), walker.transform.position);
        // Facing follows the travel direction: 90° going +x here, 270° when walking back.
        Assert.Equal(90f, walker.transform.eulerAngles.y, 1);
        Assert.Equal(move.speed, animator.GetFloat("Speed"));
        Engine.Release(KeyCode.RightArrow);
        Engine.Step(0.1f);
        Assert.Equal(0f, animator.GetFloat("Speed"));

        Engine.Hold(KeyCode.LeftArrow);
        Frames.Run(0.5f);
        AssertAt(new Vector3(1, 0, 0), walker.transform.position);
        Assert.Equal(270f, walker.transform.eulerAngles.y, 1);
        // Holding Left past the start clamps progress at 0 and sets the Speed parameter to 0.
        Frames.Run(1);
        Assert.Equal(0f, demo.progress);
        Assert.Equal(0f, animator.GetFloat("Speed"));
        Engine.Release(KeyCode.LeftArrow);

        Engine.Hold(KeyCode.RightArrow);
        // At 2 units a second, 11 s covers more than 20, so progress clamps at 1 on the last
        // point.
        Frames.Run(11);
        Assert.Equal(1f, demo.progress);
        AssertAt(path[2], walker.transform.position);
        Assert.Equal(0f, animator.GetFloat("Speed"));
    }

    [Fact]
    public void WaypointMessagesPrintRotateAndShowForSixSeconds()
    {
        GameObject receiver = new GameObject("Receiver");
        receiver.AddComponent<MessageReceiver>();
        StringWriter log = new StringWriter();
        TextWriter console = System.Console.Out;
        // Console output is redirected only around the message and restored before asserting, so a
        // failure cannot leave it captured.
        System.Console.SetOut(log);
        receiver.SendMessage("PrintText", "Waypoint reached");
        System.Console.SetOut(console);
        Assert.Contains("Waypoint reached", log.ToString());

        receiver.SendMessage("RotateSprite", 90f);
        Assert.Equal(90f, receiver.transform.eulerAngles.y, 1);

        GameObject sign = new GameObject("Sign");
        sign.SetActive(false);
        receiver.SendMessage("ActivateForTime", sign);
        Assert.True(sign.activeSelf);
        // ActivateForTime keeps the object on for 6 s: still on at 5.9 and off at 6.0.
        Frames.Run(5.9f);
        Assert.True(sign.activeSelf);
        Frames.Run(0.1f);
        Assert.False(sign.activeSelf);
    }

    [Fact]
    public void SetDestinationSendsTheAgentToTheTargetAndBackToItsPath()
    {
        GameObject walker = new GameObject("Walker");
        NavMeshAgent agent = walker.AddComponent<NavMeshAgent>();
        navMove move = walker.AddComponent<navMove>();
        move.waypoints = path;
        walker.AddComponent<MessageReceiver>();
        move.StartMove();
        Frames.Run(1);
        move.Pause();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(0, 0, 8);

        // After SetDestination the tween is no longer paused, and the agent walks at 4, reaching
        // the target within 3 s.
        walker.SendMessage("SetDestination", target);
        Assert.False(move.tween.isPaused);
        Assert.Equal(4f, agent.speed);
        Frames.Run(3);
        AssertAt(target.transform.position, walker.transform.position);
        Frames.Run(4);
        // Four seconds later the agent is back at 1.5 and heading for path[1], and the next second
        // closes 1.5 units of that distance.
        Assert.Equal(1.5f, agent.speed);
        Assert.Equal(path[1], agent.destination);
        float left = Vector3.Distance(path[1], walker.transform.position);
        Frames.Run(1);
        Assert.Equal(left - 1.5f, Vector3.Distance(path[1], walker.transform.position), 2);
    }
}
