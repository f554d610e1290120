/*
 * In LateUpdate, after other scripts move, the camera moves toward target plus offset by at most
 * speed times frame time, so it never overshoots.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;
    public Transform target;
    public Vector3 offset;
    public float speed;

    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if(transform != null && target != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position + offset, speed * Time.deltaTime);
        }
    }
}
