/*
 * Exercises the level's trigger scripts one at a time on bare objects. A collider with a chosen
 * tag is handed to each script through SendMessage, as physics would do. Frames.Run or Engine.Step
 * then advances time to see what the script shows, hides or moves. The constructor resets the
 * engine before each test, and Hidden starts objects inactive so a test can tell when a script
 * turns them on. Static flags such as RampCamera.isCar and CameraUpsideDown.setCam are read
 * straight from their classes.
 */
using EVP;
using UnityEngine;
using Xunit;

public class TriggerTests
{
    public TriggerTests() => Engine.Reset();

    static Collider Other(string tag)
    {
        GameObject other = new GameObject("Other") { tag = tag };
        return other.AddComponent<BoxCollider>();
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    [Theory]
    [InlineData("parkingboy", true)]
    [InlineData("Player", false)]
    public void ValetArrivalShowsTheDialog(string tag, bool shown)
    {
        ParkingboyScript valet = new GameObject("Valet Trigger").AddComponent<ParkingboyScript>();
        // Inactive first, so activeSelf tells whether the arrival showed it.
        valet.parkingboydialouge = Hidden("Dialog");

        // Only the "parkingboy" tag shows the dialog; a "Player" collider leaves it hidden.
        valet.gameObject.SendMessage("OnTriggerEnter", Other(tag));
        Assert.Equal(shown, valet.parkingboydialouge.activeSelf);
    }

    [Fact]
    public void OkRunsTheCutsceneAndHandsTheCameraAndCarToTheValet()
    {
        GameObject trigger = new GameObject("Valet Trigger");
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        ParkingboyScript valet = trigger.AddComponent<ParkingboyScript>();
        GameObject hotel = new GameObject("Hotel Trigger");
        hotel.AddComponent<HotelParkingScript>();
        BoxCollider hotelBox = hotel.AddComponent<BoxCollider>();
        VehicleCameraController rig = new GameObject("Camera Rig").AddComponent<VehicleCameraController>();
        ExitCarScript exit = new GameObject("Exit Car").AddComponent<ExitCarScript>();
        // Objects asserted hidden start active and those asserted shown start inactive, so each
        // assert detects a change made by the click.
        valet.parkingboydialouge = new GameObject("Dialog");
        valet.fakeparkingboy = new GameObject("Fake Valet");
        valet.myplayer = new GameObject("Player");
        valet.parkingboypath = new GameObject("Valet Path");
        valet.arrow = new GameObject("Arrow");
        valet.maincamerahandle = new GameObject("Main Camera Handle");
        valet.parkingcharacters = Hidden("Parking Characters");
        valet.parkingcamera = Hidden("Parking Camera");
        valet.businessmankey = Hidden("Businessman Key");
        valet.valletboykey = Hidden("Valet Key");
        valet.parkingboyoriginal = Hidden("Valet");
        valet.parkingboyoriginalcom = new GameObject("Valet Com");
        valet.parkingboycamerapivot = new GameObject("Valet Pivot");
        valet.finalparkingpath = Hidden("Final Parking Path");

        valet.parkingboyokbuttonclicked();
        Assert.True(valet.parkingcharacters.activeSelf && valet.parkingcamera.activeSelf && valet.businessmankey.activeSelf);
        foreach (GameObject hidden in new[] { valet.parkingboydialouge, valet.fakeparkingboy, valet.myplayer, valet.parkingboypath,
            valet.arrow, valet.maincamerahandle, valet.valletboykey })
            Assert.False(hidden.activeSelf, hidden.name);
        Assert.False(box.enabled || hotelBox.enabled);
        // By 1.2 s the key passes from the businessman to the valet, but the camera rig still has
        // no target.
        Frames.Run(1.2f);
        Assert.False(valet.businessmankey.activeSelf);
        Assert.True(valet.valletboykey.activeSelf);
        Assert.Null(rig.target);

        // At 3 s in total the cutscene has ended: the main camera handle is back, the rig follows
        // the valet's pivot, and the exit script's player and playerCom are the valet's objects.
        Frames.Run(1.8f);
        Assert.False(valet.parkingcamera.activeSelf || valet.parkingcharacters.activeSelf);
        Assert.True(valet.maincamerahandle.activeSelf && valet.parkingboyoriginal.activeSelf && valet.finalparkingpath.activeSelf);
        Assert.Same(valet.parkingboycamerapivot.transform, rig.target);
        Assert.Same(valet.parkingboyoriginal, exit.player);
        Assert.Same(valet.parkingboyoriginalcom, exit.playerCom);
    }

    [Theory]
    [InlineData(0.5f, 1f)]
    [InlineData(2f, 2f)]
    public void RampSpinsTheCameraForThreeSecondsThenRestoresSlowTime(float timeScale, float after)
    {
        RampCamera ramp = new GameObject("Ramp").AddComponent<RampCamera>();
        ramp.camRotation = new GameObject("Camera Rotation");
        Time.timeScale = timeScale;

        ramp.gameObject.SendMessage("OnTriggerExit", Other("Player"));
        // Both arguments are divided by timeScale so their ratio stays ten: at 0.5 they are 2 and
        // 0.2, at 2 they are 0.5 and 0.05, each covering one unit of scaled time.
        Frames.Run(1 / timeScale, 0.1f / timeScale);
        float yaw = ramp.camRotation.transform.eulerAngles.y;
        // The spin ends at 140° or 220°, 40° either side of 180, so the assert accepts both.
        Assert.True(System.Math.Abs(yaw - 140) < 0.1f || System.Math.Abs(yaw - 220) < 0.1f, yaw.ToString());
        Assert.True(RampCamera.isCar);

        Frames.Run(2 / timeScale, 0.1f / timeScale);
        Assert.False(RampCamera.isCar);
        // After three units a slowed scale of 0.5 is reset to 1, while a scale of 2 is left as it
        // is.
        Assert.Equal(after, Time.timeScale);
        yaw = ramp.camRotation.transform.eulerAngles.y;
        Engine.Step(0.1f);
        // One more step leaves the yaw unchanged, showing the spin has stopped.
        Assert.Equal(yaw, ramp.camRotation.transform.eulerAngles.y);
    }

    [Fact]
    public void UpsideDownFlagIsRaisedForResetCamTime()
    {
        CameraUpsideDown upsideDown = new GameObject("Upside Down").AddComponent<CameraUpsideDown>();
        upsideDown.resetCamTime = 2;

        upsideDown.gameObject.SendMessage("OnTriggerExit", Other("Player"));
        // With resetCamTime 2 the flag is still up at 1.9 s and down by 2.0 s.
        Frames.Run(1.9f);
        Assert.True(CameraUpsideDown.setCam);
        Frames.Run(0.1f);
        Assert.False(CameraUpsideDown.setCam);
    }

    [Theory]
    [InlineData(30f, 340f)]
    [InlineData(0f, 0f)]
    public void LeavingRollsARolledCarBackForOneSecond(float roll, float after)
    {
        ResetCarRoration reset = new GameObject("Roll Reset").AddComponent<ResetCarRoration>();
        reset.playerCar = new GameObject("Player Car").transform;
        reset.playerCar.rotation = Quaternion.Euler(0, 0, roll);

        reset.gameObject.SendMessage("OnTriggerExit", Other("Player"));
        // A 30° roll ends at 340°, 50° the other way, while an upright car stays at 0.
        Frames.Run(2);
        Assert.Equal(after, reset.playerCar.eulerAngles.z, 1);
    }

    [Theory]
    [InlineData("sitcar", 2.81f)]
    [InlineData("Player", 3f)]
    public void SitcarSetsTheVehicleCameraHeight(string tag, float height)
    {
        VehicleCameraController rig = new GameObject("Camera Rig").AddComponent<VehicleCameraController>();
        OffRoundAngle angle = new GameObject("Off Round").AddComponent<OffRoundAngle>();

        angle.gameObject.SendMessage("OnTriggerEnter", Other(tag));
        // An exact float compare: "sitcar" gives 2.81 and any other tag gives 3.
        Assert.Equal(height, rig.smoothFollowSettings.height);
    }
}
