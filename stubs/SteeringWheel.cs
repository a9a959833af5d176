// Stands in for the on-screen steering wheel script beside PanelInput. The host drives it as the
// pointer would: OnDrag turns it within ±maximumSteeringAngle; released, it springs back to 0.
using System;
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	public float maximumSteeringAngle = 200f;
	public float wheelReleasedSpeed = 350f;

	float wheelAngle;
	bool wheelBeingHeld;

	public float GetAngle()
	{
		return wheelAngle;
	}

	public void OnDrag(float degrees)
	{
		wheelBeingHeld = true;
		wheelAngle = Math.Clamp (wheelAngle + degrees, -maximumSteeringAngle, maximumSteeringAngle);
	}

	public void OnPointerUp()
	{
		wheelBeingHeld = false;
	}

	void Update()
	{
		if (!wheelBeingHeld) {
			float step = wheelReleasedSpeed * Time.deltaTime;
			wheelAngle = Math.Abs (wheelAngle) <= step ? 0 : wheelAngle - Math.Sign (wheelAngle) * step;
		}
	}
}
