/*
 * Plays each job of the game as an xUnit test on a freshly built level, stepping it frame by frame
 * through Host. Every test starts with empty prefs and the levels mode, and load clears the
 * previous scene before building and stepping once. The helpers pass checkpoints by sending
 * OnTriggerEnter, roll the car into the spot at a given speed and check the finish panel. Prefs
 * survive load, so a test can finish a level twice and see what was saved.
 */
using System.IO;
using EVP;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules they rest on; each plays the example's scene.
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this clears the prefs and the mode before
	/// every test.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.DeleteAll ();
		GameInit.gameCount = 0;
	}

	static LevelScene load(int level = 1, int car = 1)
	{
		Host.Reset ();
		var s = LevelScene.Build (level, car);
		// This first frame runs OnEnable and Start on every script, then one Update.
		Host.Step ();
		return s;
	}

	static void enter(GameObject checkPoint, GameObject by) => checkPoint.SendMessage ("OnTriggerEnter", by.GetComponent<Collider> ());

	static void passCheckPoints(LevelScene s)
	{
		foreach (var checkPoint in s.checkPoints)
			enter (checkPoint, s.car);
	}

	static void rollIntoSpot(LevelScene s, float speed)
	{
		s.car.transform.localPosition = s.parkingSpot.transform.position;
		s.car.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, speed);
		// This takes two frames because the Game object is built before the spot. Within a frame
		// GameScript updates first, so it sees a clear made by the spot only in the next frame.
		Host.Step ();
		Host.Step ();
	}

	static GameUI ui(LevelScene s) => s.game.GetComponent<GameUI> ();

	static FinishPanelUI finish(LevelScene s)
	{
		passCheckPoints (s);
		rollIntoSpot (s, 1);
		Assert.True (ui (s).finishPanel.activeSelf);
		return ui (s)._finishPanelUI;
	}

	[Fact]
	public void Drive_GasTimesGear_BrakeRampsIn_TiltScaledByControl()
	{
		var s = load (car: 2);
		var pi = ui (s).pi;
		var car = s.car.GetComponent<VehicleController> ();
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		pi.gasPressed (true);
		Host.Step ();
		Assert.Equal (1, car.throttleInput);
		// Car 2's control rating in CarAttb is 3, so a tilt of 0.5 steers 0.5 × 3 / 5 × 1.2 =
		// 0.36.
		Assert.Equal (0.5 * 3 / 5 * 1.2, car.steerInput, 4);
		pi.gearButton ();
		Host.Step ();
		Assert.Equal (-1, car.throttleInput);
		pi.gasPressed (false);
		pi.breakPressed (true);
		Host.Step (0.1f);
		// The brake ramps up: it reads 0.2 after 0.1 s and 1 after 0.5 s more.
		Assert.Equal (0.2, car.brakeInput, 4);
		Host.Step (0.5f);
		Assert.Equal (1, car.brakeInput);
	}

	[Fact]
	public void Drive_FreeDriveSteersByTheRawPanelValue()
	{
		GameInit.gameCount = 1;
		var s = load ();
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		Host.Step ();
		Assert.Equal (0.5f, s.car.GetComponent<VehicleController> ().steerInput);
	}

	[Fact]
	public void ControlType_TiltByDefault_WheelSteersByItsAngleOverItsMaximum()
	{
		var s = load ();
		var pi = ui (s).pi;
		Assert.True (pi.ControlPanelObj [1].activeSelf);
		Assert.False (pi.ControlPanelObj [0].activeSelf);
		PlayerPrefs.SetInt ("ControlType", 0);
		pi.checkControlPanel ();
		Assert.True (pi.ControlPanelObj [0].activeSelf);
		Assert.False (pi.ControlPanelObj [1].activeSelf);
		pi.GetComponent<SteeringWheel> ().OnDrag (100);
		Host.Step ();
		// Car 1's control rating is 4, so the wheel steers 100 / 200 × 4 / 5 × 1.2 = 0.48.
		Assert.Equal (100f / 200 * 4 / 5 * 1.2, s.car.GetComponent<VehicleController> ().steerInput, 4);
	}

	[Fact]
	public void TrafficCar_HoldsBrakeAndHandbrakeWithTheWheelsTurned()
	{
		var traffic = load ().trafficCar.GetComponent<VehicleController> ();
		Assert.Equal ((1f, 0f, 1f, 0.75f), (traffic.brakeInput, traffic.throttleInput, traffic.handbrakeInput, traffic.steerInput));
	}

	[Fact]
	public void CheckPoints_CountOnceForAnyColliderOfTheCar_SpotShowsAfterTheLast()
	{
		var s = load ();
		var control = s.game.GetComponent<OyunKontrol1> ();
		enter (s.checkPoints [0], s.car);
		enter (s.checkPoints [0], s.car);
		Assert.Equal (1, control.checkCount);
		Assert.False (s.checkPoints [0].activeSelf);
		Assert.False (s.parkingSpot.transform.GetChild (0).gameObject.activeSelf);
		Assert.False (s.ringBig.activeSelf);
		// The traffic car is not tagged Car, so its collider must not count.
		s.trafficCar.AddComponent<Collider> ();
		enter (s.checkPoints [1], s.trafficCar);
		Assert.Equal (1, control.checkCount);
		var body = s.car.transform.Find ("CoM").gameObject;
		body.AddComponent<Collider> ();
		enter (s.checkPoints [1], body);
		Assert.Equal (2, control.checkCount);
		Assert.True (s.parkingSpot.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (s.parkingSpot.transform.GetChild (1).gameObject.activeSelf);
		Assert.True (s.ringBig.activeSelf);
	}

	[Fact]
	public void Parking_ClearsOnlyUnderFiveKmh()
	{
		var s = load ();
		passCheckPoints (s);
		// 2 m/s is 7.2 km/h, over the limit, while 1 m/s is 3.6 km/h, under it.
		rollIntoSpot (s, 2);
		Assert.False (s.parkingSpot.GetComponent<ParkingSpotArea> ().isParked);
		Assert.False (ui (s).finishPanel.activeSelf);
		rollIntoSpot (s, 1);
		Assert.True (ui (s).finishPanel.activeSelf);
	}

	[Fact]
	public void Parking_HiddenSpotWithCheckPointsLeftClearsNothing()
	{
		var s = load ();
		enter (s.checkPoints [0], s.car);
		rollIntoSpot (s, 0);
		Assert.False (s.game.GetComponent<GameScript> ().isClear);
	}

	[Fact]
	public void Parking_ReplacedCarGetsNewSensorsAndParks()
	{
		var s = load ();
		// The stub drops the destroyed car from the scene at once, so the next step runs with the
		// new car only.
		Object.Destroy (s.car);
		s.car = new GameObject ("Car") { tag = "Car" };
		s.car.AddComponent<Rigidbody> ();
		s.car.AddComponent<Collider> ();
		new GameObject ("CoM").transform.parent = s.car.transform;
		Host.Step ();
		Assert.All (s.parkingSpot.GetComponent<ParkingSpotArea> ().cSensor, c => Assert.Same (s.car.transform, c.transform.parent));
		finish (s);
	}

	[Fact]
	public void Timer_CountsDownAsMinutesAndSeconds_LosesAtZero()
	{
		var s = load ();
		Assert.Equal ("01:59", ui (s).levelTimeText.text);
		Host.Step (60);
		Assert.Equal ("00:59", ui (s).levelTimeText.text);
		Assert.False (ui (s).LosePanel.activeSelf);
		Host.Step (60);
		Assert.True (ui (s).LosePanel.activeSelf);
		Assert.False (ui (s).GamePanel.activeSelf);
	}

	[Fact]
	public void Panels_EscapeAfterCooldown_TimeAndSoundFollow_RepeatIgnored()
	{
		var s = load ();
		var game = ui (s);
		var sound = s.car.GetComponent<AudioSource> ();
		void escape()
		{
			Input.Press (KeyCode.Escape);
			Host.Step ();
		}
		// Escape right after load is ignored. After a one-second frame it opens the pause panel,
		// with time slowed to 0.001 and the car sound off.
		escape ();
		Assert.False (game.PausePanel.activeSelf);
		Host.Step (1);
		escape ();
		Assert.True (game.PausePanel.activeSelf);
		Assert.Equal ((0.001f, false), (Time.timeScale, sound.enabled));
		escape ();
		Assert.True (game.PausePanel.activeSelf);
		Host.Step (2);
		escape ();
		Assert.True (game.GamePanel.activeSelf);
		Assert.Equal ((1f, true), (Time.timeScale, sound.enabled));
		game.gameLayoutActive (2);
		Assert.True (game.SeetingsPanel.activeSelf);
		Assert.False (game.PausePanel.transform.GetChild (1).gameObject.activeSelf);
		Host.Step (2);
		escape ();
		Assert.False (game.SeetingsPanel.activeSelf);
		Assert.True (game.PausePanel.transform.GetChild (1).gameObject.activeSelf);
		int changes = PlayerPrefs.GetInt ("ReklamGosterilecekSiklik");
		game.gameLayoutActive (1);
		Assert.Equal (changes, PlayerPrefs.GetInt ("ReklamGosterilecekSiklik"));
	}

	[Fact]
	public void Finish_TimeCoinsAndUnlockBonusSaved()
	{
		var f = finish (load ());
		Assert.Equal ("Level 1", f.LevelFinishCount.text);
		Assert.Equal ("00:00", f.TimeCount.text);
		// The unlock bonus of 5000 comes on top of the 2879 time coins, making 7879 in all, and
		// that total is also saved.
		Assert.Equal ("2879", f.TimeCoin.text);
		Assert.Equal (("0", "-0"), (f.DamageCount.text, f.DamageCoint.text));
		Assert.Equal ("5000", f.LevelOpenCoin.text);
		Assert.Equal ("7879", f.TotalCoin.text);
		Assert.Equal (7879, PlayerPrefs.GetInt ("totalCoin"));
		// The finish marks level index 1 in LevelHold0 and index 0 in LevelHold as true.
		Assert.True (PlayerPrefsX.GetBoolArray ("LevelHold0", false, 29) [1]);
		Assert.True (PlayerPrefsX.GetBoolArray ("LevelHold", false, 29) [0]);
	}

	[Fact]
	public void Finish_DamagePastMaximumIsAHundredPercent_UnlockBonusPaidOnce()
	{
		var s = load ();
		s.game.GetComponent<GameScript> ().carDamage = 150;
		var f = finish (s);
		// Damage of 150 against a maximum of 100 counts as 100% and costs 4000 coins.
		Assert.Equal (("100", "-4000"), (f.DamageCount.text, f.DamageCoint.text));
		Assert.True (f.LevelOpenCoin.transform.parent.gameObject.activeSelf);
		// Prefs survive load, so the second finish of level 1 pays no unlock bonus and the total
		// is the time coins alone.
		f = finish (load ());
		Assert.False (f.LevelOpenCoin.transform.parent.gameObject.activeSelf);
		Assert.Equal (f.TimeCoin.text, f.TotalCoin.text);
	}

	[Fact]
	public void Finish_SavedTotalNeverBelowZero()
	{
		var s = load (29);
		s.game.GetComponent<GameScript> ().carDamage = 150;
		var f = finish (s);
		// Level 29 at full damage ends with a negative total shown in red, while the saved total
		// stays 0.
		Assert.StartsWith ("-", f.TotalCoin.text);
		Assert.Equal (Color.red, f.TotalCoin.color);
		Assert.Equal (0, PlayerPrefs.GetInt ("totalCoin"));
	}

	[Fact]
	public void Finish_TwentyFirstLevelPaysTheUnlockBonusAtDifficultyOne()
	{
		Assert.Equal ("5000", finish (load (21)).LevelOpenCoin.text);
	}

	[Fact]
	public void Ads_BannerAtStartRemovedAtFinish_FullScreenEveryFewPanelChanges()
	{
		var output = new StringWriter ();
		var console = System.Console.Out;
		// The ad stub prints to the console, so the output is captured to count the ads.
		System.Console.SetOut (output);
		var s = load ();
		var game = ui (s);
		int fullScreen() => output.ToString ().Split ("full-screen").Length - 1;
		Assert.Contains ("banner shown", output.ToString ());
		for (int i = 1; i <= 2 * GameInit.ReklamGosterilecekSiklik; i++) {
			game.gameLayoutActive (i % 2);
			// With a frequency of 3, the six changes give 0, 0, 1, 1, 1 and 2 full-screen ads.
			Assert.Equal (i / GameInit.ReklamGosterilecekSiklik, fullScreen ());
		}
		// Splitting on a phrase gives one part more than the number of times it appears.
		int removed = output.ToString ().Split ("banner removed").Length;
		finish (s);
		Assert.Equal (removed + 1, output.ToString ().Split ("banner removed").Length);
		System.Console.SetOut (console);
	}
}
