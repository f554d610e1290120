/*
 * Shows a timed kill banner: it sets a name, fades in the background and scales in its child, then
 * reverses both after two real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerKilledMessage : MonoBehaviour
{
    public string namekilled;
    public void trig()
    {
        // Restarting stops an earlier banner's pending fade-out from hiding this one early.
        StopAllCoroutines();
        StartCoroutine("msg");
    }
    IEnumerator msg()
    {
        transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = namekilled;
        // Killing running tweens first lets the new fade and scale take over from any in-progress
        // fade-out.
        GetComponent<Image>().DOKill();
        GetComponent<Image>().DOFade(.5f, .5f);
        transform.GetChild(0).transform.DOKill();
        transform.GetChild(0).transform.DOScale(1f, .5f);
        // Real-time wait, so the banner stays for two seconds even if Time.timeScale is changed.
        yield return new WaitForSecondsRealtime(2f);
        GetComponent<Image>().DOFade(0f, .5f);
        transform.GetChild(0).transform.DOScale(0f, .5f);
    }
}
