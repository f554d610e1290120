using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Records head positions as a trail and places each body child along it. Player snakes update in
/// FixedUpdate, Ai-tagged snakes in Update.
/// </summary>
public class PathExample : MonoBehaviour
{

    private Transform _head;
    private Transform Head
    {
        get
        {
            if (_head == null)
            {
                _head = transform.GetChild(0);
            }
            return _head;
        }
    }

    private List<Vector3> path = new List<Vector3>();

    public int pathLength = 400;
    [Range(0, 1)]
    public float edgeLength = 0.05f;
    [Range(0, 20)]
    public float speed = 2;
    public float interp;

    public GameObject MyCamera;

    private bool Ai;

    void Start()
    {

        if (gameObject.tag == "Ai")
            Ai = true;
        // The trail starts as pathLength copies of the head's start point, so indexing works from
        // the first frame.
        for (int i = 0; i < pathLength; i++)
        {
            path.Add(transform.GetChild(0).position);
        }



    }

    /// <summary>
    /// Below speed 42, nodes grow 16% and speed rises 10%, for example 30 to 33. At 42 or above, a
    /// node is added and the trail is allowed 6 more points instead.
    /// </summary>
    public void ResizeTheSnakeNodes()
    {      
        MyCamera.GetComponent<QDCameraFollow>().DoSize();

        if (GetComponent<OurPlayerMovemnt>().Speed < 42)
        {
            // The base scale is read from the head's current scale, which may be mid-tween.
            float Resize = transform.GetChild(0).gameObject.transform.localScale.x * 1.16f;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).transform.DOScale(Resize,0.2f);

            }

            GetComponent<OurPlayerMovemnt>().Speed = GetComponent<OurPlayerMovemnt>().Speed * 1.1f;
        }
        else
        {
            GetComponent<PathExample>().pathLength += 6;

            GetComponent<OurPlayerMovemnt>().AddNewPart();

        }

    }
    private void FixedUpdate()
    {
        if (!Ai)
        {


            // the distance between the top of the path and the head
            float headDelta = (Head.position - path[0]).magnitude;

            // compare to edgeLength
            // add more path positions > edgeLength
            if (headDelta >= edgeLength)
            {
                path.Insert(0, Head.position);

                // The trail is trimmed as it reaches pathLength. After pathLength is raised, it
                // gains one point per new sample until it settles just below the new limit.
                if (path.Count >= pathLength)
                {
                    path.RemoveAt(path.Count - 1);
                }


                // a full point has been passed, so lets reset lerp
                headDelta = 0;
            }
            // Fraction of the way to the next sample. For example, a delta of 0.02 with edgeLength
            // 0.05 gives 0.4.
            interp = headDelta / edgeLength;

            // update visual positions:
            for (int i = 1; i < transform.childCount; i++)
            {
                // What percent along the snake are we?
                float p = (float)i / transform.childCount;

                // we want to move to p along the array of path positions
                int index = Mathf.RoundToInt(path.Count * p);

                // Child i sits at i/childCount along the trail. For example, with 10 children and
                // 400 points, child 5 uses index 200. The rounded index stays below path.Count.
                Vector3 dir = (path[index - 1] - transform.GetChild(i).position).normalized;

                if (dir.magnitude > 0)
                {
                    transform.GetChild(i).rotation = Quaternion.LookRotation(dir);
                }
                // Lerps from an older point toward the newer path[index - 1], so nodes glide
                // between samples instead of stepping.
                transform.GetChild(i).position = Vector3.Lerp(path[index], path[index - 1], interp);
            }
        }
    }

    private void Update()
    {
        if (Ai)
        {


            // the distance between the top of the path and the head
            float headDelta = (Head.position - path[0]).magnitude;

            // compare to edgeLength
            // add more path positions > edgeLength
            if (headDelta >= edgeLength)
            {
                path.Insert(0, Head.position);

                if (path.Count >= pathLength)
                {
                    path.RemoveAt(path.Count - 1);
                }


                // a full point has been passed, so lets reset lerp
                headDelta = 0;
            }
            interp = headDelta / edgeLength;

            // update visual positions:
            for (int i = 1; i < transform.childCount; i++)
            {
                // What percent along the snake are we?
                float p = (float)i / transform.childCount;

                // we want to move to p along the array of path positions
                int index = Mathf.RoundToInt(path.Count * p);

                Vector3 dir = (path[index - 1] - transform.GetChild(i).gameObject.transform.position).normalized;

                // Rotation is skipped when the node already sits on its target point and there is
                // no direction.
                if (dir.magnitude > 0)
                {
                    transform.GetChild(i).rotation = Quaternion.LookRotation(dir);

                }
                transform.GetChild(i).position = Vector3.Lerp(path[index], path[index - 1], interp);
            }
        }
    }
}
