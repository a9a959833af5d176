/*
 * Each frame, copies on-screen panel input into the VehicleController on the same object. Steering
 * is scaled by a per-car factor, read when enabled from row carCount - 1 of CarAttb.attb.
 * GameInit.gameCount decides where the PanelInput comes from and whether the scaling applies.
 */
using UnityEngine;

namespace EVP
{
    public class VechileMobileInput : MonoBehaviour
    {
        public int carCount;
        private VehicleController m_vehicle;
        private PanelInput panelInput;
        public float _mass;
        public float kontrolValue;

        // Use this for initialization
        private void OnEnable()
        {
            // carCount is one-based; zero would index row -1 and throw.
            kontrolValue = CarAttb.attb [carCount - 1, 2] / 5f;
            _mass = CarAttb.attb [carCount - 1, 3] / 5f;
            if (GameInit.gameCount == 1) {
                panelInput = GameObject.Find ("Canvas/Panel/Game Panel").GetComponent<PanelInput> ();
            } else {
                panelInput = GameObject.Find ("Game").GetComponent<GameUI> ().pi;
            }
            m_vehicle = GetComponent<VehicleController>();
        }


        // Update is called once per frame
        private void Update()
        {
            // Feed input to vehicle controller
            m_vehicle.brakeInput = panelInput._isBreake;
            // A gear value of zero zeroes the throttle whatever the gas input.
            m_vehicle.throttleInput = panelInput._isGas * panelInput.isGear;
            m_vehicle.handbrakeInput = 0;
            if (GameInit.gameCount == 1) {
                m_vehicle.steerInput = panelInput.carSteerInput;
            } else {
                // For example, an attribute of 5 gives kontrolValue 1, so steering is multiplied
                // by 1.2.
                m_vehicle.steerInput = panelInput.carSteerInput * kontrolValue*1.2f;
            }
        }
    }
}
