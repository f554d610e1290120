/*
 * Drives a wheeled vehicle from player input on each physics step. FixedUpdate scales the vertical
 * and horizontal axes by the two maxima and gives the results as motor torque and steer angle to
 * the wheel pairs flagged for them. After each axle is updated, each wheel's simulated pose is
 * copied onto its first child transform, so the wheel mesh follows the collider.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AraSamples
{
    public class CarController : MonoBehaviour
    {
        public List<AxleInfo> axleInfos;

        public float maxMotorTorque;
        public float maxSteeringAngle;

        public void ApplyLocalPositionToVisuals(WheelCollider collider)
        {
            // A collider with no child has nothing to move, so it is skipped rather than reaching
            // GetChild(0).
            if (collider.transform.childCount == 0)
            {
                return;
            }

            Transform visualWheel = collider.transform.GetChild(0);

            Vector3 position;
            Quaternion rotation;
            collider.GetWorldPose(out position, out rotation);

            visualWheel.transform.position = position;
            visualWheel.transform.rotation = rotation;
        }

        public void FixedUpdate()
        {
            // Axes range from -1 to 1, so with maxMotorTorque 400 and the vertical axis at -0.5
            // the torque is -200, which drives backward.
            float motor = maxMotorTorque * Input.GetAxis("Vertical");
            float steering = maxSteeringAngle * Input.GetAxis("Horizontal");

            foreach (var axleInfo in axleInfos)
            {
                if (axleInfo.steering)
                {
                    axleInfo.leftWheel.steerAngle = steering;
                    axleInfo.rightWheel.steerAngle = steering;
                }
                if (axleInfo.motor)
                {
                    axleInfo.leftWheel.motorTorque = motor;
                    axleInfo.rightWheel.motorTorque = motor;
                }
                ApplyLocalPositionToVisuals(axleInfo.leftWheel);
                ApplyLocalPositionToVisuals(axleInfo.rightWheel);
            }
        }
    }
}
