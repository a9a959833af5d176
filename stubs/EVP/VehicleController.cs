// A plain stand-in for the vehicle-physics package's controller: it holds the inputs that the
// scripts feed it and does not simulate the car.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float brakeInput;
		public float throttleInput;
		public float handbrakeInput;
		public float steerInput;
	}
}
