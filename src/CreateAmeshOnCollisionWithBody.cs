/*
 * Watches a node's box trigger. When the node touches another node that has the same parent and
 * lies ahead of it, it passes that node's sibling index and its own position to the parent's
 * ExampleMesh and asks it to build a mesh. After each contact the trigger switches off for half a
 * second, so further contacts in that time are ignored. startthegame switches the trigger on two
 * seconds after it is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateAmeshOnCollisionWithBody : MonoBehaviour
{
    public int myindex;
    IEnumerator ActivateCollision()
    {
        yield return new WaitForSecondsRealtime(2);
        GetComponent<BoxCollider>().enabled = true;
    }

    public void startthegame()
    {
        StartCoroutine("ActivateCollision");
    }

    IEnumerator ReactivateCollisionInAmoment()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        GetComponent<BoxCollider>().enabled = true;

    }



    private void Start()
    {
        myindex = transform.GetSiblingIndex();
    }
    private void OnTriggerEnter(Collider Col)
    {

        GetComponent<BoxCollider>().enabled = false;
        StartCoroutine("ReactivateCollisionInAmoment");


        if (Col.gameObject.tag == "Node")
        {
            Vector3 targetDirection = Col.transform.position - transform.position;
            // A positive dot product means the other node is in front along this node's forward
            // axis; the parent check limits this to siblings.
            if (Vector3.Dot(transform.forward, targetDirection) > 0 && Col.gameObject.transform.parent == transform.parent)
            {
                transform.parent.GetComponent<ExampleMesh>().IndexOfTheCollidedObjectFirstCol = Col.gameObject.transform.GetSiblingIndex();
                transform.parent.GetComponent<ExampleMesh>().StoredCollisionPoint = transform.position;
                transform.parent.GetComponent<ExampleMesh>().BuildMesh();




            }
        }
    }
}
