/*
 * Holds static per-level tables indexed by level count. LevelDif has 20 multipliers, which scale
 * GameUI's rewards, and LevelTime has 33 values. The Start and Update methods are empty.
 */
using UnityEngine;

public class LevelAttb : MonoBehaviour
{
	public static float[] LevelDif={ 1f, 1f, 1f, 1f, 1.1f, 1.2f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.8f, 1.9f, 1.9f, 2f, 2f, 2f, 2f, 2f, 2f };
	public static float[] LevelTime={ 120f, 120f, 120f, 110f, 110f, 110f, 110f, 100f, 100f, 105f, 80f, 85f, 95f, 90f, 85f, 80f, 75f, 70f, 65f, 65f, 65f, 61f, 61f, 62f, 63f, 61f, 64f, 80f, 90f, 61f, 64f, 80f, 90f };

	void Start ()
	{
	}


	void Update ()
	{
	
	}
}
