using UnityEngine;

/// <summary>
/// The toy game's camera size. PlayerControl scales CameraSize as the player grows and shrinks.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public float CameraSize;

    void Start()
    {
        // Left unset, it starts from the camera's own size.
        if (CameraSize <= 0)
            CameraSize = GetComponent<Camera>().orthographicSize;
    }

    void LateUpdate()
    {
        GetComponent<Camera>().orthographicSize = CameraSize;
    }
}
