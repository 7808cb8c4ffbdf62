// The start: does the host's part and no more. It builds in code what the scenes would hold, calls what
// the buttons would call, delivers triggers as physics would, steps the engine and prints the HUD.
using UnityEngine;
using UnityEngine.UI;

// Mode menu: Arcade clicked.
new GameObject("buttonclick").AddComponent<AudioSource>();
new GameObject("Ads").AddComponent<GoogleMobileAdsDemoScript>();
new GameObject("Mode Selection").AddComponent<ModeSelectionScript>().ArcadeModeClicked();
Debug.Log("Mode " + PlayerPrefs.GetInt("SelectedMode") + ", next level " + Application.loadedLevelName);

// Race level.
LaneChanging player = RaceLevel.Build();
InputManager inputManager = Object.FindObjectOfType<InputManager>();
Text place = GameObject.Find("Place").GetComponent<Text>();

// The race button is held; the car passes a rival each second.
inputManager.AccerlateCar();
string[] rivals = { "car5_front", "car7_front", "car9_front" };
for (int second = 1; second <= 4; second++)
{
    for (int frame = 0; frame < 20; frame++) Engine.Step(0.05f);
    Debug.Log($"{second} s: place {place.text}, speed {PlayerPrefs.GetFloat("mySpeed"):F1}, fuel {PlayerPrefs.GetFloat("myFuel"):F1}");
    if (second <= rivals.Length) player.gameObject.SendMessage("OnTriggerEnter", new GameObject(rivals[second - 1]).AddComponent<BoxCollider>());
}

/// <summary>What the race level's scene holds, built in code; the tests build it the same way.</summary>
public static class RaceLevel
{
    public static LaneChanging Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("Directional light").AddComponent<Light>();
        GameplayScript gameplay = new GameObject("Gameplay Handler").AddComponent<GameplayScript>();
        gameplay.gameButtons = new GameObject("Game Buttons");
        gameplay.gameOverPanel = new GameObject("Game Over");
        gameplay.gameOverPanel.SetActive(false);
        new GameObject("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        Text place = new GameObject("Place").AddComponent<Text>();
        new GameObject("Place HUD").AddComponent<PlayerPosition>().lapsText = place;

        GameObject car = new GameObject("Player Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        LaneChanging player = car.AddComponent<LaneChanging>();
        Child(car, "Body");
        Child(car, "Nitro Flame").SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            player.wheelColliders[i] = Child(car, "Wheel Collider " + i).AddComponent<WheelCollider>();
            player.tireMeshes[i] = Child(car, "Tire " + i).transform;
        }
        player.nitroSound = Child(car, "Nitro Sound").AddComponent<AudioSource>();
        player.fuelSound = Child(car, "Fuel Sound").AddComponent<AudioSource>();
        player.failtext = new GameObject("Fail Text");
        player.failtext.SetActive(false);
        return player;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
