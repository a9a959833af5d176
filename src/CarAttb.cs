using UnityEngine;

public class CarAttb : MonoBehaviour
{
	/// <summary>
	/// One row a car, ratings 1 to 5: speed, acceleration, control, mass.
	/// </summary>
	public static int[,] attb={ { 3, 3, 4, 3 }, { 4, 4, 3, 4 }, { 5, 4, 5, 5 } };
}
