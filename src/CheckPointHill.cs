/*
 * Counts a checkpoint once when the car reaches it. The first time a collider whose root object is
 * tagged "Car" enters this trigger, it adds one to OyunKontrol1.checkCount on "Game", has it
 * recheck the count, hides the checkpoint and plays _clip at the main camera.
 */
using UnityEngine;

public class CheckPointHill : MonoBehaviour {
	public AudioClip _clip;

	public bool isEnter=false;

	void OnTriggerEnter(Collider other) {
		print (other.transform.root.tag);
		// isEnter stops this checkpoint from counting more than once, since each of the car's
		// colliders can fire this event.
		if (!isEnter && other.transform.root.tag== "Car") {
			isEnter = true;
			GameObject.Find ("Game").GetComponent<OyunKontrol1> ().checkCount+=1;
			// calculate runs after the increment so it sees the new count.
			GameObject.Find ("Game").GetComponent<OyunKontrol1> ().calculate ();
			gameObject.SetActive (false);
			AudioSource.PlayClipAtPoint (_clip, Camera.main.transform.position);
		}
	}
}
