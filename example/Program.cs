// Plays one level as the engine would: builds its scene, runs its frames and drives the car
// through the checkpoints into the parking spot. Arguments: the level and the car (both 1 by default).
using System;
using EVP;
using UnityEngine;

int level = args.Length > 0 ? int.Parse (args [0]) : 1;
int carCount = args.Length > 1 ? int.Parse (args [1]) : 1;
var scene = LevelScene.Build (level, carCount);
var ui = scene.game.GetComponent<GameUI> ();
var car = scene.car;

Host.Step ();
Console.WriteLine ($"{ui.pi.t.text}, time {ui.levelTimeText.text}");

ui.pi.gasPressed (true);
play (1);
Console.WriteLine ($"Gas: throttle {car.GetComponent<VehicleController> ().throttleInput}");

Input.Press (KeyCode.Escape);
Host.Step ();
Console.WriteLine ($"Escape: pause panel shown {ui.PausePanel.activeSelf}, time scale {Time.timeScale}");
play (2.1f);
Input.Press (KeyCode.Escape);
Host.Step ();
Console.WriteLine ($"Escape: game panel shown {ui.GamePanel.activeSelf}, time scale {Time.timeScale}");

foreach (var checkPoint in scene.checkPoints) {
	driveTo (checkPoint.transform.position.z, 10);
	checkPoint.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
	Host.Step ();
	Console.WriteLine ($"{checkPoint.name} passed: parking spot shown {scene.parkingSpot.transform.GetChild (0).gameObject.activeSelf}, ring shown {scene.ringBig.activeSelf}");
}

driveTo (scene.parkingSpot.transform.position.z - 5, 10);
ui.pi.gasPressed (false);
driveTo (scene.parkingSpot.transform.position.z, 1);
Console.WriteLine ($"Rolled into the spot at {car.GetComponent<Rigidbody> ().velocity.magnitude * 3.6f} km/h: finish panel shown {ui.finishPanel.activeSelf}");
var f = ui._finishPanelUI;
Console.WriteLine ($"{f.LevelFinishCount.text}: time {f.TimeCount.text}, time coins {f.TimeCoin.text}, damage {f.DamageCount.text}% {f.DamageCoint.text}, unlock coins {f.LevelOpenCoin.text}, total {f.TotalCoin.text}");
Console.WriteLine ($"Saved total coins: {PlayerPrefs.GetInt ("totalCoin", 0)}");

void play(float seconds)
{
	for (int i = 0; i < seconds * 50; i++)
		Host.Step ();
}

// Moves the car along z as its physics would, until it reaches z or the finish panel shows.
void driveTo(float z, float speed)
{
	car.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, speed);
	while (car.transform.position.z < z && !ui.finishPanel.activeSelf) {
		car.transform.localPosition = car.transform.localPosition + new Vector3 (0, 0, speed * Time.deltaTime);
		Host.Step ();
	}
}
