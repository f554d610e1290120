using UnityEngine;

/// <summary>
/// The toy game's camera: it follows the Player at the offset that it starts with, and takes the
/// size CameraSize, which PlayerControl scales as the player grows and shrinks.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public float CameraSize;
    public Transform Player;
    Vector3 offset;

    void Start()
    {
        offset = transform.position - Player.position;
    }

    void LateUpdate()
    {
        transform.position = Player.position + offset;
        GetComponent<Camera>().orthographicSize = CameraSize;
    }
}
