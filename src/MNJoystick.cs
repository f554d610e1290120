/// <summary>
/// The toy game's on-screen joystick, which PlayerControl finds and reads.
/// </summary>
public class MNJoystick : Joystick
{
}
