/*
 * Bobs the object down one unit and back up each second in an endless loop, and reloads the
 * Tutorial scene after twenty seconds. Realtime waits keep both timings running even when the time
 * scale is zero.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;

public class ArrowBehaviour : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("updown");
        StartCoroutine("Reload");
    }

    IEnumerator updown()
    {
        transform.DOMoveY(transform.position.y-1, 0.5f);
        yield return new WaitForSecondsRealtime(0.5f);

        transform.DOMoveY(transform.position.y + 1, 0.5f);
        yield return new WaitForSecondsRealtime(0.5f);

        StartCoroutine("updown");
    }
    
    IEnumerator Reload()
    {
        yield return new WaitForSecondsRealtime(20);
        SceneManager.LoadScene("Tutorial");
    }
}
