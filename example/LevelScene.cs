// Builds one level's scene as its scene file would hold it: the objects, the scripts of src/ and
// their inspector fields. Art is a blank placeholder.
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built level's objects that the example and the tests drive and check.
/// </summary>
public class LevelScene
{
	public GameObject game;
	public GameObject car;
	public GameObject trafficCar;
	public GameObject[] checkPoints;
	public GameObject parkingSpot;
	public GameObject ringBig;

	// level and carCount count from 1, as the menu shows them.
	public static LevelScene Build(int level, int carCount)
	{
		// Saves the car as a 0-based index, so car 2 is saved as 1.
		PlayerPrefs.SetInt ("DefaultCarCount", carCount - 1);
		var s = new LevelScene ();

		s.game = new GameObject ("Game");
		var ui = s.game.AddComponent<GameUI> ();
		var gameScript = s.game.AddComponent<GameScript> ();
		// GameScript reads LevelAttb.LevelTime[levelCount] in Start, so level 1 uses index 0.
		gameScript.levelCount = level - 1;
		s.game.AddComponent<OyunKontrol1> ();
		new GameObject ("Reklam").AddComponent<Reklam> ();
		// The tag is what lets Camera.main find this camera.
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();

		var panel = child ("Panel", new GameObject ("Canvas"));
		ui.GamePanel = child ("Game Panel", panel);
		ui.pi = ui.GamePanel.AddComponent<PanelInput> ();
		ui.GamePanel.AddComponent<SteeringWheel> ();
		// Index 0 is the wheel control and index 1 the tilt control. The tests expect the tilt
		// control shown by default and the wheel shown when ControlType is 0.
		ui.pi.ControlPanelObj = new[] { child ("Wheel Control", ui.GamePanel), child ("Tilt Control", ui.GamePanel) };
		ui.pi.gearSprite = new[] { new Sprite (), new Sprite () };
		ui.pi.gearImage = child ("Gear", ui.GamePanel).AddComponent<Image> ();
		ui.pi.t = text ("Level Text", ui.GamePanel);
		ui.PausePanel = hidden ("Pause Panel", panel);
		child ("Pause Title", ui.PausePanel);
		// Pause Buttons must stay the pause panel's second child, because the tests read it with
		// GetChild(1).
		child ("Pause Buttons", ui.PausePanel);
		ui.SeetingsPanel = hidden ("Settings Panel", panel);
		ui.finishPanel = hidden ("Finish Panel", panel);
		var f = ui._finishPanelUI = ui.finishPanel.AddComponent<FinishPanelUI> ();
		f.LevelFinishCount = text ("Level", ui.finishPanel);
		f.TimeCount = text ("Time", ui.finishPanel);
		f.TimeCoin = text ("Time Coin", ui.finishPanel);
		f.DamageCount = text ("Damage", ui.finishPanel);
		f.DamageCoint = text ("Damage Coin", ui.finishPanel);
		// The unlock coin text sits under its own Unlock object. The tests use that object's
		// active state to see whether the unlock bonus was shown.
		f.LevelOpenCoin = text ("Coin", child ("Unlock", ui.finishPanel));
		f.TotalCoin = text ("Total Coin", ui.finishPanel);
		ui.LosePanel = hidden ("Lose Panel", panel);
		ui.LoadingPanel = hidden ("Loading Panel", panel);
		ui.levelTimeText = text ("Level Time", panel);

		s.car = new GameObject ("Car") { tag = "Car" };
		s.car.AddComponent<Rigidbody> ();
		s.car.AddComponent<Collider> ().size = new Vector3 (2, 1.5f, 4.5f);
		child ("CoM", s.car).transform.localPosition = new Vector3 (0, 0.5f, 0);
		s.car.AddComponent<VehicleController> ();
		s.car.AddComponent<VechileMobileInput> ().carCount = carCount;
		// This is the car's only sound, and the tests expect it to be disabled while the game is
		// paused.
		gameScript.carsounds = new[] { s.car.AddComponent<AudioSource> () };

		s.trafficCar = new GameObject ("Traffic Car");
		s.trafficCar.transform.localPosition = new Vector3 (4, 0, 60);
		s.trafficCar.AddComponent<VehicleController> ();
		s.trafficCar.AddComponent<VehicleRandomInput> ();

		s.checkPoints = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			var c = s.checkPoints [i] = new GameObject ("CheckPoint " + (i + 1)) { tag = "checkPoint" };
			// The checkpoints sit at z 20 and z 40, before the spot at z 60.
			c.transform.localPosition = new Vector3 (0, 0, 20 * (i + 1));
			c.AddComponent<CheckPointHill> ()._clip = new AudioClip { name = "checkpoint" };
			c.AddComponent<Collider> ().size = new Vector3 (8, 4, 1);
		}

		s.parkingSpot = new GameObject ("Parking Spot");
		s.parkingSpot.transform.localPosition = new Vector3 (0, 0, 60);
		s.parkingSpot.AddComponent<ParkingSpotArea> ().carSensor = new GameObject ("Car Sensor");
		// Spot Area and Spot Lines are the spot's children 0 and 1. The tests expect both shown
		// once the last checkpoint is passed.
		child ("Spot Area", s.parkingSpot).AddComponent<Collider> ().size = new Vector3 (3, 2, 6);
		child ("Spot Lines", s.parkingSpot);
		s.ringBig = new GameObject ("AOERingBig");
		// With no parent, localPosition equals the world position, so the ring is placed at the
		// spot's (0, 0, 60).
		s.ringBig.transform.localPosition = s.parkingSpot.transform.position;
		return s;
	}

	/// <summary>
	/// Appends the new object to the parent's child list, so the order of calls sets the child
	/// indexes that GetChild reads.
	/// </summary>
	static GameObject child(string name, GameObject parent)
	{
		var g = new GameObject (name);
		g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// An inactive object also leaves its children out of activeInHierarchy, so the frame loop
	/// skips their scripts.
	/// </summary>
	static GameObject hidden(string name, GameObject parent)
	{
		var g = child (name, parent);
		g.SetActive (false);
		return g;
	}

	static Text text(string name, GameObject parent)
	{
		return child (name, parent).AddComponent<Text> ();
	}
}
