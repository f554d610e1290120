/*
 * Pulses the object's scale between 0.61 and 0.55 forever. Each cycle waits 0.8 real seconds and
 * then starts itself again as a new coroutine.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;

public class ButtonBehavour : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("grow");
    }

    IEnumerator grow()
    {
        transform.DOScale(0.61f, 0.5f);
        yield return new WaitForSecondsRealtime(0.3f);


        transform.DOScale(0.55f, 0.3f);
        yield return new WaitForSecondsRealtime(0.5f);

        StartCoroutine("grow");
    }
}
