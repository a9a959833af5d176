using UnityEngine;

/// <summary>
/// Runs the level's clock: LevelAttb.LevelTime[levelCount] counts down on the level time text.
/// Once isClear is set (the car parked) the finish panel shows; at zero, the lose panel.
/// </summary>
public class GameScript : MonoBehaviour
{
	public int levelCount;
	public float startTime;
	public float levelTime;
	public float carMaxDamage=100;
	public float carDamage;
	public AudioSource[] carsounds;
	public bool isClear=false;

	bool isOver=false;

	void Start ()
	{
		startTime = LevelAttb.LevelTime [levelCount];
		levelTime = startTime;
		GetComponent<GameUI> ().gameLayoutActive (0);
	}

	void Update ()
	{
		if (isOver) {
			return;
		}
		if (isClear) {
			isOver = true;
			GetComponent<GameUI> ().gameLayoutActive (3);
			return;
		}
		levelTime -= Time.deltaTime;
		GetComponent<GameUI> ().setLevelTimeText (GetComponent<GameUI> ().FormatTime (levelTime));
		if (levelTime <= 0) {
			isOver = true;
			GetComponent<GameUI> ().gameLayoutActive (4);
		}
	}
}
