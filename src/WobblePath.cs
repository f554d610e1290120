using UnityEngine;

public class WobblePath : MonoBehaviour
{
    public Vector3 offset;
    public float speed = 10;
    public float amplitude = 1;
    void Update()
    {
        // Offset replaces the authored local position. The sine moves along the current up vector.
        transform.localPosition = offset + transform.up * Mathf.Sin(Time.time * speed) * amplitude;
    }
}
