/*
 * Follows a target on X and Z at set offsets, at a fixed height given by Yoffset, easing toward it
 * on each physics step. The static new offsets are targets that the live Y and Z offsets move
 * toward. DoSize scales those targets up, and AddOffset raises the Y target and shifts the Z
 * target by the opposite amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QDCameraFollow : MonoBehaviour
{
    public Transform FollowedObject;
    public float Yoffset;
    public float Zoffset;
    public float Xoffset;

   public static float newxoffset;
   public static float newyoffset;
   public static float newzoffset;
    public GameObject SizeUp;

    public float FollowingSmoothness;

   
    void Start()
    {
        Application.targetFrameRate = 60;

        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;
    }

    public void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }

    IEnumerator DoSizeUp()
    {
        // Each call compounds, so ten calls scale the target offsets by about 1.02.
        newyoffset *= 1.002f;
        newzoffset *= 1.002f;
        return null;
    }


    private void FixedUpdate()
    {
        Vector3 TargetPos = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);
        Vector3 Following = Vector3.Lerp(transform.position, TargetPos, FollowingSmoothness);
        transform.position = Following;

        if (Yoffset != newyoffset)
        {
            // With a 0.02 step the lerp factor is 2, which Mathf.Lerp clamps to 1, so the offsets
            // jump to their targets in one step.
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 100);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 100);
        }
    }


    public void AddOffset(float val)
    {
        newyoffset += val;
        newzoffset -= val;
    }






}
