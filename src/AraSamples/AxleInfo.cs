using UnityEngine;

namespace AraSamples
{
    /// <summary>
    /// One axle of CarController: its two wheels, and whether it drives and steers.
    /// </summary>
    [System.Serializable]
    public class AxleInfo
    {
        public WheelCollider leftWheel;
        public WheelCollider rightWheel;
        public bool motor;
        public bool steering;
    }
}
