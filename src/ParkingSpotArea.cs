/*
 * Detects when the car is parked in this spot. It attaches two copies of carSensor to the car, 1.5
 * units behind and 2.5 ahead on its local z axis at the height of "CoM". Each frame it counts how
 * many sensors lie inside the bounds of the first child collider. When both are inside and the car
 * is under 5 km/h, it sets isParked and GameScript.isClear.
 */
using UnityEngine;

public class ParkingSpotArea : MonoBehaviour
{
	public bool isParked=false;
	public GameObject car;
	public float carSpeed;

	public GameObject carSensor;
	public GameObject[] cSensor;//Arac sensörleri

	public Bounds bnd;

	public int inBound;//2 si araba içinde ise oyunu sonlandıracak

	void Start ()
	{
		car=GameObject.FindGameObjectWithTag("Car");
		GameObject carCenter=car.transform.Find("CoM").gameObject;

		cSensor=new GameObject[2];
		cSensor[0]=Instantiate (carSensor);
		cSensor[1]=Instantiate (carSensor);
		cSensor[0].transform.parent=car.transform;
		cSensor[1].transform.parent=car.transform;

		// Each sensor takes its height from the car's "CoM" child, so it sits level with that
		// point.
		cSensor[0].transform.localPosition=new Vector3(0f,carCenter.transform.localPosition.y,-1.5f);
		cSensor[1].transform.localPosition=new Vector3(0f,carCenter.transform.localPosition.y,2.5f);
	}

	void Update ()
	{
		// If the car object is gone, the car is found again and a fresh pair of sensors is
		// attached to it.
		if (!car) {
			car=GameObject.FindGameObjectWithTag("Car");
			GameObject carCenter=car.transform.Find("CoM").gameObject;

			cSensor=new GameObject[2];
			cSensor[0]=Instantiate (carSensor);
			cSensor[1]=Instantiate (carSensor);
			cSensor[0].transform.parent=car.transform;
			cSensor[1].transform.parent=car.transform;

			cSensor[0].transform.localPosition=new Vector3(0f,carCenter.transform.localPosition.y,-1.5f);
			cSensor[1].transform.localPosition=new Vector3(0f,carCenter.transform.localPosition.y,2.5f);

		}


		inBound=0;

		if(gameObject.GetComponentInChildren<Collider>()){
		// Bounds is a world-space axis-aligned box, so a rotated spot is tested against its
		// enclosing box.
		bnd=gameObject.GetComponentInChildren<Collider>().bounds;
		foreach(GameObject sensor in cSensor){
				if(bnd.Contains(sensor.transform.position))
				inBound ++;
			}

		// Both the rear and the front sensor must be inside the spot.
		if(inBound>=2){

				// Rigidbody velocity is in metres per second, and multiplying by 3.6 converts it
				// to km/h. For example, 1 m/s becomes 3.6 km/h, which is below the 5 limit.
				carSpeed=car.GetComponent<Rigidbody>().velocity.magnitude*3.6f;

				if(carSpeed<5f){
					isParked=true;
					GameObject.Find ("Game").GetComponent<GameScript> ().isClear = true;
				}else{
				isParked=false;
				}

		}
		else{
				isParked=false;
			}

		}
	}
}
