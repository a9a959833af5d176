// A plain stand-in for the ad wrapper on the "Reklam" object: there is no ad service, so each
// call prints what would be shown.
using UnityEngine;

public class Reklam : MonoBehaviour
{
	public void ShowBanner()
	{
		print ("Ad: banner shown");
	}

	public void removeBanner()
	{
		print ("Ad: banner removed");
	}

	public void reklamGoster()
	{
		print ("Ad: full-screen ad shown");
	}
}
