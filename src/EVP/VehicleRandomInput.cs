/*
 * Every frame, this overwrites the sibling VehicleController's inputs with fixed values: full
 * brake, no throttle, handbrake on, steering at 0.75.
 */
using UnityEngine;

namespace EVP
{
    public class VehicleRandomInput : MonoBehaviour
    {

        public int carCount;

        VehicleController m_vehicle;

        void OnEnable()
        {
            // Update assumes this component exists on the same GameObject.
            m_vehicle = GetComponent<VehicleController>();
        }

        void Update()
        {
            m_vehicle.brakeInput = 1;
            m_vehicle.throttleInput = 0;

            m_vehicle.handbrakeInput = 1;

            m_vehicle.steerInput = 0.75f;

        }
    }
}
