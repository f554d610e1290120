/*
 * Drives a Rigidbody player from a scene joystick on the x and z axes. It also offers paired grow
 * and shrink steps that tween the scale and adjust the follow camera's size.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerControl : MonoBehaviour
{
    public MNJoystick joystick;
    private Rigidbody rb;
    public float Speed, RotationSpeed;

    void Start()
    {
        joystick = FindObjectOfType<MNJoystick>();
        rb = GetComponent<Rigidbody>();
    }

    public void Grow()
    {
        // Scales all three axes to the current x scale times 1.02 over 0.2 seconds.
        transform.DOScale(transform.localScale.x * 1.02f, .2f);
        Camera.main.GetComponent<CameraFollow>().CameraSize = Camera.main.GetComponent<CameraFollow>().CameraSize * 1.019f;
    }
    public void Small()
    {
        // 0.98039216 is 1/1.02 and 0.98135424 is 1/1.019, so one Small exactly undoes one Grow for
        // both the scale and the camera size.
        transform.DOScale(transform.localScale.x * 0.98039216f, .2f);
        Camera.main.GetComponent<CameraFollow>().CameraSize = Camera.main.GetComponent<CameraFollow>().CameraSize * 0.98135424f;
    }

    void FixedUpdate()
    {
        // Vertical velocity is kept so gravity still applies. While the game is not started, the
        // body is held still.
        if(Global.gameStart)
            rb.velocity = new Vector3(joystick.Horizontal * Speed, rb.velocity.y, joystick.Vertical * Speed);
        else
            rb.velocity = Vector3.zero;
    }
}
