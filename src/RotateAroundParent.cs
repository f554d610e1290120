/*
 * Gives an object two timed behaviours. Force throws it in a random direction with spin for about
 * half a second, then stops it and enables its SphereCollider. Look makes it face its parent for
 * 0.3 seconds. Both first snap its scale to 1, and both use real-time waits, so the timing does
 * not follow Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RotateAroundParent : MonoBehaviour
{
    public bool lookat;
    private Rigidbody rb;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    public void look()
    {
        StartCoroutine("looking");
    }
    public void Force()
    {
        StartCoroutine("Forcing");
    }
    IEnumerator Forcing()
    {
        // A zero-duration tween sets the scale to 1 at once.
        transform.DOScale(1f, 0f);
        // The upper bound of the integer Range is exclusive, so randomside is 1 to 4.
        int randomside = UnityEngine.Random.Range(1, 5);
        if (randomside == 1)
        {
            // Each branch aims the launch into one x/z quadrant: side 1 is +x +z, side 2 is +x -z,
            // side 3 is -x -z and side 4 is -x +z.
            rb.velocity = new Vector3(UnityEngine.Random.Range(5f, 20f), 0, UnityEngine.Random.Range(5f, 15f));
            rb.angularVelocity = new Vector3(0, UnityEngine.Random.Range(50f, 100f), 0);
        }
        else if (randomside == 2)
        {
            rb.velocity = new Vector3(UnityEngine.Random.Range(10f, 20f), 0, UnityEngine.Random.Range(-15f, -20f));
            rb.angularVelocity = new Vector3(0, UnityEngine.Random.Range(-50f, -100f), 0);
        }
        else if (randomside == 3)
        {
            rb.velocity = new Vector3(UnityEngine.Random.Range(-5f, -20f), 0, UnityEngine.Random.Range(-5f, -15f));
            rb.angularVelocity = new Vector3(0, UnityEngine.Random.Range(-50f, -100f), 0);
        }
        else if (randomside == 4)
        {
            rb.velocity = new Vector3(UnityEngine.Random.Range(-10f, -20f), 0, UnityEngine.Random.Range(15f, 20f));
            rb.angularVelocity = new Vector3(0, UnityEngine.Random.Range(50f, 100f), 0);
        }
        // The throw lasts a random 0.4 to 0.6 real-time seconds before the body is stopped.
        yield return new WaitForSecondsRealtime(UnityEngine.Random.Range(.4f,.6f));
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // The collider is enabled only after the body has been stopped.
        GetComponent<SphereCollider>().enabled = true;
    }
    IEnumerator looking()
    {
        transform.DOScale(1f, 0f);
        // While this flag is set, Update turns the object toward its parent each frame.
        lookat = true;
        yield return new WaitForSecondsRealtime(.3f);
        lookat = false;
    }
    // Update is called once per frame
    void Update()
    {
        // Checking for a parent avoids a null access when the object is detached.
        if (lookat && transform.parent != null)
            transform.LookAt(transform.parent.gameObject.transform);        
    }
}
