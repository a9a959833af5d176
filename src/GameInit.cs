using UnityEngine;

public class GameInit : MonoBehaviour
{
	/// <summary>
	/// The game mode chosen in the menu: 1 is free drive, any other the levels.
	/// </summary>
	public static int gameCount=0;
	/// <summary>
	/// How many panel changes come between two full-screen ads.
	/// </summary>
	public static int ReklamGosterilecekSiklik=3;
}
