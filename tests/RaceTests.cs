/*
 * Builds the race level afresh for each test and checks the car's body, transform, sounds and HUD
 * after stepping time through Engine.Step. The constructor stores mode 3 before RaceLevel.Build.
 * It then caches the camera, input, light, gameplay and ads components it finds, so those lookups
 * must follow the build. Drive alone holds the throttle. Enter, Leave and SendMessage calls stand
 * in for physics contacts, and speed and fuel are read back from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The race level as the start builds it; triggers come by SendMessage as physics would.</summary>
public class RaceTests
{
    readonly Camera cam;
    readonly InputManager input;
    readonly Light sun;
    readonly GameplayScript gameplay;
    readonly GoogleMobileAdsDemoScript ads;
    readonly GameObject car, flame;
    readonly LaneChanging player;

    public RaceTests()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("SelectedMode", 3);
        player = RaceLevel.Build();
        car = player.gameObject;
        flame = car.transform.GetChild(1).gameObject;
        cam = Object.FindObjectOfType<Camera>();
        input = Object.FindObjectOfType<InputManager>();
        sun = Object.FindObjectOfType<Light>();
        gameplay = Object.FindObjectOfType<GameplayScript>();
        ads = Object.FindObjectOfType<GoogleMobileAdsDemoScript>();
    }

    static Collider Trigger(string name, string tag = "Untagged")
    {
        GameObject trigger = new GameObject(name) { tag = tag };
        return trigger.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Fuel and nitro pickups are sent as exits, while turns and rivals are sent as entries,
    /// matching the event each one reacts to.
    /// </summary>
    void Enter(Collider trigger) => car.SendMessage("OnTriggerEnter", trigger);
    void Leave(Collider trigger) => car.SendMessage("OnTriggerExit", trigger);

    /// <summary>Frames of 0.05 s with the throttle held at the given value.</summary>
    void Drive(float seconds, float throttle)
    {
        // Runs Round(seconds / 0.05) frames, e.g. 20 for one second and one for 0.05; rounding
        // keeps float error in the division from dropping a frame.
        for (int i = 0; i < System.Math.Round(seconds / 0.05f); i++)
        {
            // Set before every step, since a hit zeroes accerlate and the hit test expects that.
            input.accerlate = throttle;
            Engine.Step(0.05f);
        }
    }

    float Speed => PlayerPrefs.GetFloat("mySpeed");
    float Yaw => car.transform.eulerAngles.y;

    [Fact]
    public void ThrottleAndSteeringMoveAndYawTheCar()
    {
        // Heading 90 with a tilt: one frame at throttle 2 levels the car and sends it 200 along
        // +x, twice the 100 that throttle 1 gives.
        car.transform.rotation = Quaternion.Euler(10, 90, 20);
        player.wheelColliders[2].transform.position = new Vector3(1, 0, 2);

        Drive(0.05f, 2);
        Vector3 velocity = car.GetComponent<Rigidbody>().velocity;
        Assert.Equal(200f, velocity.x, 2);
        Assert.Equal(0f, velocity.z, 2);
        Assert.Equal(200f, Speed);
        Assert.Equal(0f, car.transform.eulerAngles.x, 2);
        Assert.Equal(0f, car.transform.eulerAngles.z, 2);
        Assert.Equal(0.45f, car.GetComponent<AudioSource>().pitch);
        Assert.True(Vector3.Distance(player.wheelColliders[2].transform.position, player.tireMeshes[2].position) < 1e-4f);

        // Twenty frames of full right steer turn the heading from 90 to 190, 100° a second; at
        // throttle 0 it stays there.
        Engine.SetAxis("Horizontal", 1);
        Drive(1, 2);
        Assert.Equal(190f, Yaw, 1);
        Drive(1, 0);
        Assert.Equal(190f, Yaw, 1);
    }

    [Theory]
    [InlineData(0f, 0.2f)]
    [InlineData(0.005f, 0.27f)]
    [InlineData(0.15f, 0.32f)]
    [InlineData(0.3f, 0.35f)]
    [InlineData(0.4f, 0.4f)]
    [InlineData(0.5f, 0.45f)]
    public void EnginePitchFollowsTheGearBands(float throttle, float pitch)
    {
        Drive(0.05f, throttle);
        Assert.Equal(pitch, car.GetComponent<AudioSource>().pitch);
    }

    [Theory]
    [InlineData(true, 75f)]
    [InlineData(false, 285f)]
    public void TurnTriggerTurnsTheMovingCarOnceInResetCollidersDirection(bool turn, float yaw)
    {
        Collider trigger = Trigger("Turn", "TurnCollider");
        trigger.gameObject.AddComponent<ResetCollider>().turn = turn;
        // Another ResetCollider with the opposite flag exists, so reading the wrong one would turn
        // the car the other way.
        new GameObject("Next Turn").AddComponent<ResetCollider>().turn = !turn;
        Drive(0.05f, 1);

        Enter(trigger);
        Assert.False(trigger.gameObject.activeSelf);
        Drive(1, 1);
        Assert.Equal(yaw, Yaw, 0);
    }

    [Fact]
    public void FuelDrainsRefillsAndAnEmptyTankEndsTheGameOnce()
    {
        // One second from a full tank leaves 98, a drain of 2 per second.
        Engine.Step(1);
        Assert.Equal(98f, PlayerPrefs.GetFloat("myFuel"), 2);
        Leave(Trigger("Fuel Can", "Fuel"));
        Assert.True(player.fuelSound.isPlaying);
        // The pickup flashes the sun to 3, then back to 1.4 after another 0.5 s.
        Engine.Step(0.1f);
        Assert.Equal(3f, sun.intensity);
        for (int i = 0; i < 10; i++) Engine.Step(0.05f);
        Assert.Equal(1.4f, sun.intensity);

        // At 2 a second the 98 left lasts about 49 s; the 60-step cap keeps the loop finite.
        for (int i = 0; i < 60 && gameplay.gameButtons.activeSelf; i++) Engine.Step(1);
        Assert.False(gameplay.gameButtons.activeSelf);
        Assert.True(player.failtext.activeSelf);
        Assert.Equal(0, ads.interstitialsAsked);
        // The end comes in stages: buttons off and fail text at once, one interstitial after 0.5
        // s, then the panel after 2 more.
        Engine.Step(0.5f);
        Assert.Equal(1, ads.interstitialsAsked);
        Assert.False(gameplay.gameOverPanel.activeSelf);
        Engine.Step(2);
        Assert.True(gameplay.gameOverPanel.activeSelf);

        // Re-enabling the buttons for 55 s shows the empty tank ends the game and asks for an ad
        // only once.
        gameplay.gameButtons.SetActive(true);
        for (int i = 0; i < 55; i++) Engine.Step(1);
        Assert.True(gameplay.gameButtons.activeSelf);
        Assert.Equal(1, ads.interstitialsAsked);

        Engine.Reset(); // the race is loaded again: a full tank
        RaceLevel.Build();
        Engine.Step(1);
        Assert.Equal(98f, PlayerPrefs.GetFloat("myFuel"), 2);
    }

    [Fact]
    public void NitroBoostsWidensTheViewAndEndsAfterEightSeconds()
    {
        Drive(0.05f, 1);
        Assert.Equal(100f, Speed);

        // Half a second of nitro at throttle 1 lifts speed from 100 to 130 and widens the view
        // past 100.
        Leave(Trigger("Nitro", "NOZ"));
        Drive(0.5f, 1);
        Assert.Equal(130f, Speed, 0);
        Assert.True(cam.fieldOfView > 100);
        Assert.True(player.nitroSound.isPlaying);
        Assert.True(flame.activeSelf);

        // Ten more seconds outlast the eight-second boost and undo each of those changes.
        Drive(10, 1);
        Assert.Equal(100f, Speed, 0);
        Assert.False(flame.activeSelf);
        Assert.True(cam.fieldOfView <= 59);
        Assert.False(player.nitroSound.isPlaying);
    }

    [Fact]
    public void RivalTriggersSetThePlaceShownOnTheHud()
    {
        Text place = GameObject.Find("Place").GetComponent<Text>();

        // Each front trigger passes a rival, moving the place from 4/4 up to 1/4; the back
        // triggers undo it in reverse.
        foreach ((string rival, string shown) in new[] { ("car5_front", "3/4"), ("car7_front", "2/4"), ("car9_front", "1/4"),
            ("car9_back", "2/4"), ("car7_back", "3/4"), ("car5_back", "4/4") })
        {
            Enter(Trigger(rival));
            Engine.Step(0.05f);
            Engine.Step(0.05f); // the HUD may update before the car in a frame
            Assert.Equal(shown, place.text);
        }
    }

    [Theory]
    [InlineData("LeftSideCollider", 0.8f, 1f)]
    [InlineData("RightSideCollider", -0.8f, 1f)]
    [InlineData("Enemy", 0f, 0.2f)]
    [InlineData("Untagged", 0f, 0f)]
    public void HitsFreezeCutThrottleAndNitroAndPushAside(string tag, float push, float frozen)
    {
        Rigidbody body = car.GetComponent<Rigidbody>();
        Leave(Trigger("Nitro", "NOZ"));
        Drive(0.05f, 2);

        // Side hits push 0.8 away along x and freeze for 1 s, an enemy freezes 0.2 s without a
        // push, and an untagged object changes nothing, so the flame stays lit.
        car.SendMessage("OnCollisionEnter", new Collision(new GameObject("Wall") { tag = tag }));
        Engine.Step(0.05f);
        Assert.Equal(frozen > 0, body.isKinematic);
        Assert.Equal(frozen > 0, input.accerlate == 0);
        Assert.Equal(frozen == 0, flame.activeSelf);
        for (int i = 0; i < 4; i++) Engine.Step(0.05f);
        Assert.Equal(push, car.transform.position.x, 2);

        // Steps out the freeze, e.g. 20 frames for 1 s and 4 for 0.2 s; at 0 none run and the body
        // never froze.
        for (int i = 0; i < frozen / 0.05f; i++) Engine.Step(0.05f);
        Assert.False(body.isKinematic);
    }
}
