/*
 * Controls when the parking goal appears. Start gathers every object tagged "checkPoint", and
 * calculate shows the first two children of the parking spot and the big ring only once checkCount
 * reaches that number.
 */
using UnityEngine;

public class OyunKontrol1 : MonoBehaviour
{
	public GameObject[] checkPoint;
	public GameObject parkingArea;
	public GameObject ringBig;

	public int checkCount=0;
	void Start ()
	{
		checkPoint=GameObject.FindGameObjectsWithTag("checkPoint");
		parkingArea=GameObject.Find("Parking Spot");
		ringBig=GameObject.Find("AOERingBig");
		// This first call hides the goal. If the scene has no checkpoints, 0 >= 0 and the goal is
		// shown at once.
		calculate ();
	}

	void Update ()
	{

	}

	public void calculate()
	{
		


				// The checkpoint count is taken once in Start, so checkpoints created later are
				// not included.
				if (checkCount >= checkPoint.Length) {
			parkingArea.transform.GetChild(0).gameObject.SetActive(true);
			parkingArea.transform.GetChild(1).gameObject.SetActive(true);
			ringBig.SetActive(true);

				} else {
			parkingArea.transform.GetChild(0).gameObject.SetActive(false);
			parkingArea.transform.GetChild(1).gameObject.SetActive(false);
			ringBig.SetActive(false);

				}

	}
}
