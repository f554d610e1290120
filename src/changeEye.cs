/*
 * Repeatedly blinks child 0, shown for 1 second and then hidden for 0.5 seconds, timed in real
 * time so timeScale does not affect it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class changeEye : MonoBehaviour
{
	private float timer;

	// Start is called before the first frame update
	void Start()
	{
		StartCoroutine("OpenEye");
	}

	IEnumerator OpenEye()
    {
		transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSecondsRealtime(1);
		transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSecondsRealtime(0.5f);
		// Each cycle starts a new copy of itself.
		StartCoroutine("OpenEye");
	}

	void Update()
	{

	}
}
