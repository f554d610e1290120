/*
 * Drives an AI character. Each frame Update picks a target for the AIController and sets the
 * matching run animation: the ball-carrying player, otherwise the loose ball, or endPoint once
 * this AI holds the ball. Trigger contacts handle everything else. Touching the ball parents it
 * here and records it in tempBall. Reaching an end zone while carrying starts GameManager.Reset.
 * Meeting opponents or the player starts coroutines that knock the ball loose and push back or
 * remove characters. Other AI characters read isAICarringBall when they hit this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIPlayerController : MonoBehaviour
{
    public Transform destination;
    public Transform ballTrans;
    public Transform endPoint;
    public bool isAICarringBall;
    public bool touchDown;
    public ParticleSystem speedBubble;
    CharacterAnimations characterAnim;
    Rigidbody aiRB;
    PlayerController playerCon;
    AIController aiControllerScript;
    Vector3 ballPosition;
    GameObject tempBall;

    // Start is called before the first frame update
    void Start()
    {
        aiRB = GetComponent<Rigidbody>();
        ballPosition = new Vector3(0f, 1.2f, 0.9f);
        playerCon = FindObjectOfType<PlayerController>();
        aiControllerScript = GetComponent<AIController>();
        speedBubble = GetComponentInChildren<ParticleSystem>();
        characterAnim = GetComponentInChildren<CharacterAnimations>();
        characterAnim.currentState = CharacterAnimations.AnimationState.Idle1;

        // Needs a Ball-tagged object at Start; FindGameObjectWithTag returns null otherwise, and
        // reading .transform then throws.
        ballTrans = GameObject.FindGameObjectWithTag("Ball").transform;
        destination = ballTrans;
        aiControllerScript.Target = destination;
    }

    private void Update()
    {
        // After GameManager.Reset: the new player and ball; a ball still carried from before goes.
        if (!playerCon)
        {
            playerCon = FindObjectOfType<PlayerController>();
            Destroy(tempBall);
            isAICarringBall = false;
        }
        if (!ballTrans)
        {
            ballTrans = GameObject.FindGameObjectWithTag("Ball").transform;
        }

        // The three checks run in order and the last match wins, so holding the ball always sends
        // this AI to endPoint.
        if (playerCon.isCarringBall) 
        {
            destination = playerCon.transform;
            characterAnim.currentState = CharacterAnimations.AnimationState.WithoutBallRunning;
        }

        if (!playerCon.isCarringBall)
        {
            destination = ballTrans;
            characterAnim.currentState = CharacterAnimations.AnimationState.WithoutBallRunning;
        }

        if (isAICarringBall)
        {
            destination = endPoint;
            characterAnim.currentState = CharacterAnimations.AnimationState.WithBallRunning;
        }

        aiControllerScript.Target = destination;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Ball"))
        {
            AICollidingBall(other);
        }

        /********** To check if there is a touchdown on the red side and blue side ****************/
        if (!touchDown)
        {
            // While touchDown is false only BlueEnd counts; once it is set only RedEnd is checked.
            // Reset runs on the GameManager's own coroutine, waits half a second of game time,
            // then rebuilds the field.
            if(other.tag == "BlueEnd" && isAICarringBall)
            {
                FindObjectOfType<GameManager>().StartCoroutine(FindObjectOfType<GameManager>().Reset());
                touchDown = true;
            }
        }
        else
        {
            if (other.tag == "RedEnd" && isAICarringBall)
            {
                FindObjectOfType<GameManager>().StartCoroutine(FindObjectOfType<GameManager>().Reset());
                touchDown = true;
            }
        }
        /********* End of touchdown checking program *************/

        if (other.tag.Equals("Opponent") && isAICarringBall)
        {
            // A carrier that meets an opponent drops the ball and recoils; otherwise the opponent
            // is the one knocked out.
            StartCoroutine(AICollidingWithBall(other));
        }
        else if (other.tag.Equals("Opponent") && !isAICarringBall)
        {
            StartCoroutine(AICollidingWithOutBall(other));
        }

        if (other.tag.Equals("Player") && !isAICarringBall)
        {
            print("Without Ball");
            // Both player cases free the ball. Without the ball the player is pushed back; with
            // it, this AI removes itself.
            StartCoroutine(CollidingWithPlayerWithoutBall(other));
        }
        else if (other.tag.Equals("Player") && isAICarringBall)
        {
            print("With Ball");
            StartCoroutine(CollidingWithPlayerWithBall(other));
        }
    }

    public void AICollidingBall(Collider other)
    {
        // Parenting makes the ball follow this character at ballPosition. With its collider off it
        // raises no more contacts, and being kinematic keeps physics from pulling it away.
        other.transform.parent = gameObject.transform;
        other.transform.localPosition = ballPosition;
        isAICarringBall = true;
        other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
        other.GetComponent<Rigidbody>().isKinematic = true;
        tempBall = other.gameObject;
    }


    IEnumerator AICollidingWithBall(Collider other)
    {
        // The implicit bool test also treats a destroyed ball as missing.
        GameObject ball = tempBall;
        if (ball)
        {
            ball.transform.parent = null;
            ball.GetComponent<CapsuleCollider>().enabled = true;
            ball.GetComponent<Rigidbody>().isKinematic = false;
            isAICarringBall = false;
            // The sphere collider stays off for the 0.3 s recoil so no new contacts start
            // mid-push, and the body is kinematic again afterwards.
            GetComponent<SphereCollider>().enabled = false;
            aiRB.isKinematic = false;
            aiRB.AddForce(-transform.forward * 5f, ForceMode.Impulse);
            yield return new WaitForSeconds(0.3f);
            aiRB.isKinematic = true;
            GetComponent<SphereCollider>().enabled = true;
        }
    }

    IEnumerator AICollidingWithOutBall(Collider other)
    {
        // The other collider must carry an AIPlayerController, or GetComponent returns null and
        // reading the flag throws.
        if (other.GetComponent<AIPlayerController>().isAICarringBall)
        {
            // Find looks for a direct child named exactly "Ball(Clone)", the ball that GameManager spawns.
            GameObject tempBall = other.transform.Find("Ball(Clone)").gameObject;
            tempBall.transform.parent = null;
            tempBall.GetComponent<CapsuleCollider>().enabled = true;
            tempBall.GetComponent<Rigidbody>().isKinematic = false;

            // Knock-out: the body stops being kinematic and loses its script, navigation and
            // colliders, so it stops chasing and triggering. It is then launched and destroyed two
            // seconds later.
            other.attachedRigidbody.isKinematic = false;
            Destroy(other.GetComponent<AIPlayerController>());
            Destroy(other.GetComponent<UnityEngine.AI.NavMeshAgent>());
            Destroy(other.GetComponent<CapsuleCollider>());
            Destroy(other.GetComponent<SphereCollider>());
            // The impulse is (1,1,0) times 450 times deltaTime, so it grows with frame length; at
            // a deltaTime of 0.02 it is (9,9,0), up and along +x.
            other.attachedRigidbody.AddForce(new Vector3(1f, 1f, 0f) * 450f * Time.deltaTime, ForceMode.Impulse);
            Destroy(other.gameObject, 2f);
        }
        else
        {
            other.attachedRigidbody.isKinematic = false;
            Destroy(other.GetComponent<AIPlayerController>());
            Destroy(other.GetComponent<UnityEngine.AI.NavMeshAgent>());
            Destroy(other.GetComponent<CapsuleCollider>());
            Destroy(other.GetComponent<SphereCollider>());
            other.attachedRigidbody.AddForce(new Vector3(1f, 1f, 0f) * 450f * Time.deltaTime, ForceMode.Impulse);
            Destroy(other.gameObject, 2f);
        }
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator CollidingWithPlayerWithoutBall(Collider other)
    {
        // PlayerController recomputes isCarringBall from its child count, so unparenting the ball
        // clears the player's flag on its next Update.
        if (other.GetComponent<PlayerController>().isCarringBall)
        {
            GameObject tempBall = other.transform.Find("Ball(Clone)").gameObject;
            tempBall.transform.parent = null;
            tempBall.GetComponent<CapsuleCollider>().enabled = true;
            tempBall.GetComponent<Rigidbody>().isKinematic = false;
        }

        // The player is pushed along this AI's backward direction with rotation frozen for 0.45 s,
        // then made kinematic again.
        other.attachedRigidbody.isKinematic = false;
        other.attachedRigidbody.freezeRotation = true;
        other.attachedRigidbody.AddForce(-transform.forward * 10f, ForceMode.Impulse);

        yield return new WaitForSeconds(0.45f);
        other.attachedRigidbody.isKinematic = true;
        other.attachedRigidbody.freezeRotation = false;

    }

    IEnumerator CollidingWithPlayerWithBall(Collider other)
    {
        // Releases the first Ball-tagged object found, which need not be tempBall. This AI then
        // destroys its own colliders, is launched, and removes itself after 1.5 s.
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        if (ball)
        {
            ball.transform.parent = null;
            ball.GetComponent<CapsuleCollider>().enabled = true;
            ball.GetComponent<Rigidbody>().isKinematic = false;
            Destroy(GetComponent<CapsuleCollider>());
            Destroy(GetComponent<SphereCollider>());
            aiRB.isKinematic = false;
            aiRB.AddForce(new Vector3(1f, 1f, 0f) * 450f * Time.deltaTime, ForceMode.Impulse);
            yield return new WaitForSeconds(1.5f);
            Destroy(gameObject);
        }
    }
}
