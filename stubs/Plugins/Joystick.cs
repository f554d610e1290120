// Stand-in for the Joystick Pack's on-screen joystick: the host sets Direction; Horizontal and Vertical read it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    // Where the finger pushes the stick, each axis in -1..1; set by the host. (0, 0) when released.
    public Vector2 Direction { get; set; }

    public float Horizontal { get { return Direction.x; } }

    public float Vertical { get { return Direction.y; } }
}

public class FixedJoystick : Joystick
{
}
