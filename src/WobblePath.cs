using UnityEngine;

public class WobblePath : MonoBehaviour
{
    public Vector3 offset;
    public float speed = 10;
    public float amplitude = 1;
    void Update()
    {
        // Offset replaces the authored local position. The sine moves along the current up vector,
        // taken in the parent's space as localPosition is.
        transform.localPosition = offset + transform.localRotation * Vector3.up * Mathf.Sin(Time.time * speed) * amplitude;
    }
}
