/*
 * Handles the human player's contacts. Carrying is derived each frame from the child count, so it
 * follows the ball being parented or unparented here or by AI scripts. Contacts pick up a loose
 * ball and score at BlueEnd with a slow-motion win camera. On meeting a RedOpponent the player
 * either loses the ball and recoils, or knocks the opponent out and later asks GameManager for a
 * team B replacement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool isCarringBall;
    public bool playerMovingBack;
    public bool touchDown;
    public string myColorName; //Blue,Red (which player need to collider)
    CharacterAnimations characterAnimScript;
    PlayerMovement playerMov;
    Vector3 ballPos;
    CharacterController controller;
    Rigidbody rigidBody;
    bool collidingWithBall;
    bool collidingWithoutBall;
    GameManager gamemanager;
    GameObject tempBall;
    Data aiData;

    // Start is called before the first frame update
    void Start()
    {
        gamemanager = GameObject.Find("GameManager").GetComponent<GameManager>();
        characterAnimScript = GetComponentInChildren<CharacterAnimations>();
        rigidBody = GetComponent<Rigidbody>();
        controller = GetComponent<CharacterController>();
        playerMov = FindObjectOfType<PlayerMovement>();
        
        ballPos = new Vector3(0f, 1.25f, 1.25f);
        myColorName = "Blue";
    }

    // Update is called once per frame
    void Update()
    {
        // Parenting the ball adds one child, so carrying holds only while there are more than
        // three children. This overrides the flag set in PlayerCollingBall.
        if(transform.childCount > 3)
        {
            isCarringBall = true;
        }
        else
        {
            isCarringBall = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "BlueEnd" && isCarringBall && !touchDown)
        {
            // The win camera sits at winoffset from the player and faces it; at depth 2 it renders
            // after lower-depth cameras. Time slows to 0.5 until Reset restores 1.5.
            WinCamera.instance.transform.position = transform.position + WinCamera.instance.winoffset;
            WinCamera.instance.transform.LookAt(transform.position);
            WinCamera.instance.GetComponent<Camera>().depth = 2;
            Time.timeScale = 0.5f;
            // Reset runs as this player's coroutine although it destroys this player; because
            // Destroy waits until frame end, FirstStep still runs.
            StartCoroutine(FindObjectOfType<GameManager>().Reset());
            FindObjectOfType<GameManager>().teamAScore += 1;
            touchDown = true;
        }

        if (other.tag=="Ball" && !isCarringBall)
        {
            StartCoroutine(PlayerCollingBall(other));
        }

        if (other.tag == "RedOpponent" && isCarringBall)
        {
            StartCoroutine(PlayerCollidingWithBall());
        }
        else if (other.tag == "RedOpponent" && !isCarringBall)
        {
            StartCoroutine(PlayerCollidingWithOutBall(other));
        }
    }

    IEnumerator PlayerCollingBall(Collider other)
    {
        isCarringBall = true;
        // The ball is held at local (0, 1.25, 1.25). With its collider off and kinematic set, it
        // neither triggers nor falls while carried.
        other.transform.parent = this.transform;
        other.transform.localPosition = ballPos;
        other.GetComponent<CapsuleCollider>().enabled = false;
        other.GetComponent<Rigidbody>().isKinematic = true;
        characterAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;
        tempBall = other.gameObject;
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator PlayerCollidingWithBall()
    {
        // For 0.45 s the sphere collider is off and playerMovingBack blocks joystick steering in
        // PlayerMovement, while an impulse of 10 pushes the player backward with rotation frozen.
        GetComponent<SphereCollider>().enabled = false;
        isCarringBall = false;
        collidingWithBall = true;
        playerMovingBack = true;
        // Releases the first Ball-tagged object found rather than tempBall.
        GameObject tempBall = GameObject.FindGameObjectWithTag("Ball");
        tempBall.GetComponent<Rigidbody>().isKinematic = false;
        tempBall.GetComponent<CapsuleCollider>().enabled = true;
        tempBall.transform.parent = null;
        rigidBody.isKinematic = false;
        rigidBody.freezeRotation = true;

        rigidBody.AddForce(-transform.forward * 10f, ForceMode.Impulse);

        yield return new WaitForSeconds(.45f);
        rigidBody.isKinematic = true;
        rigidBody.freezeRotation = false;
        GetComponent<SphereCollider>().enabled = true;
        collidingWithBall = false;
        playerMovingBack = false;
    }

    IEnumerator PlayerCollidingWithOutBall(Collider other)
    {
        other.attachedRigidbody.isKinematic = false;
        collidingWithoutBall = true;

        if (other.GetComponent<Data>())
        {
            aiData = other.GetComponent<Data>();
        }

        // Both branches strip the opponent's steering script and colliders, launch it along
        // (1,1,0) times 450 times deltaTime, and destroy it after 2 s.
        if (aiData.isCarringBall)
        {
            Destroy(other.GetComponent<AICollisionController>());
            Destroy(other.GetComponent<CapsuleCollider>());
            Destroy(other.GetComponent<SphereCollider>());

            GameObject tempBall = GameObject.FindGameObjectWithTag("Ball");
            tempBall.GetComponent<Rigidbody>().isKinematic = false;
            tempBall.GetComponent<CapsuleCollider>().enabled = true;
            tempBall.transform.parent = null;

            other.attachedRigidbody.AddForce(new Vector3(1,1,0) * 450f * Time.deltaTime, ForceMode.Impulse);

            // With more than two children, a direct child named Ball(Clone) is detached first so
            // it is not destroyed with the opponent.
            if(other.transform.childCount <= 2)
            {
                Destroy(other.gameObject, 2f);
            }
            else
            {
                Transform trans = other.transform.Find("Ball(Clone)");

                if(trans != null)
                {
                    trans.transform.parent = null;
                    trans.GetComponent<Rigidbody>().isKinematic = false;
                    trans.GetComponent<CapsuleCollider>().enabled = false;
                }
                Destroy(other.gameObject, 2f);
                if(trans != null)
                {
                    trans.GetComponent<CapsuleCollider>().enabled = true;
                }
            }
            StartCoroutine(CreatePlayerB());
        }

        else
        {
            Destroy(other.GetComponent<AICollisionController>());
            Destroy(other.GetComponent<CapsuleCollider>());
            Destroy(other.GetComponent<SphereCollider>());
            other.attachedRigidbody.AddForce(new Vector3(1, 1, 0) * 450f * Time.deltaTime, ForceMode.Impulse);

            Transform trans = other.transform.Find("Ball(Clone)");

            if (trans != null)
            {
                trans.transform.parent = null;
                trans.GetComponent<Rigidbody>().isKinematic = false;
                trans.GetComponent<CapsuleCollider>().enabled = false;
            }
            Destroy(other.gameObject, 2f);
            if(trans != null)
            {
                trans.GetComponent<CapsuleCollider>().enabled = true;
            }

            StartCoroutine(CreatePlayerB());
        }

        yield return new WaitForSeconds(.2f);
        collidingWithoutBall = false;
    }

    IEnumerator CreatePlayerB()
    {
        // Two seconds of game time, the same delay as destroying the knocked-out opponent; at
        // timeScale 1.5 that is about 1.33 real seconds.
        yield return new WaitForSeconds(2f);
        gamemanager.CreatePlayerTeamB();
    }
}
