/*
 * Spins the object about axis at speed degrees per second, whatever the frame rate.
 */
using UnityEngine;

namespace AraSamples
{
    public class Rotation : MonoBehaviour
    {
        public Vector3 axis;
        public float speed = 10f;

        void Update()
        {
            transform.Rotate(axis, speed * Time.deltaTime);
        }
    }
}
