/*
 * Moves an AI snake head around the NavMesh and grows its body. Start scales wanderSpeed to the
 * head's size, then adds body parts until SnakeParts holds SnakeSize entries. While
 * QDGlobal.gameStart is set, Update either steers the agent to a locked-on trackedPoint or wanders
 * between random NavMesh points. Whenever the agent slows below 1 unit per second, it drops
 * tracking and picks a new wander point. Trigger and collision callbacks feed new targets into the
 * same state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AiBehaviour : MonoBehaviour
{

    public List<Transform> SnakeParts = new List<Transform>();
    public float DistanceBetweenEachPart;
    public GameObject PartBodyPrefab;
    private Transform CurPart, PrevPart;
    public int SnakeSize;
    public float wanderRadius;
    public float wanderSpeed = 20;
    private Vector3 wanderPoint;
    private NavMeshAgent agent;
    public bool tracking;
    public Vector3 trackedPoint;
    void Start()
    {
        agent = transform.GetChild(0).GetComponent<NavMeshAgent>();
        wanderPoint = RandomWanderPoint();
        // Speed grows with the head's size: with the default 20, a head of x scale 2 keeps 20 and
        // one of scale 4 gets 40.
        wanderSpeed = wanderSpeed * (SnakeParts[0].localScale.x / 2);
        // SnakeParts already holds the head at index 0, so SnakeSize - 1 new parts bring the list
        // to SnakeSize.
        for (int i = 0; i < SnakeSize - 1; ++i)
        {
            AddNewPart();
        }
    }
    public void Update()
    {
        if (QDGlobal.gameStart)
        {
            if (tracking)
            {
                agent.SetDestination(trackedPoint);
            }
            else
            {
                Wander();
                agent.speed = wanderSpeed;
            }
            // Runs whether tracking or wandering, so reaching the tracked point or getting stuck
            // both fall back to wandering with a fresh target.
            if (agent.velocity.magnitude < 1)
            {
                tracking = false;
                wanderPoint = RandomWanderPoint();
            }
        }
        if (Input.GetKeyDown("k"))
        {
            // The "k" key grows the snake: PathExample's pathLength goes up by 6 along with the
            // new body part.
            GetComponent<PathExample>().pathLength = GetComponent<PathExample>().pathLength + 6;
            AddNewPart();
        }
    }
    public void Wander()
    {
        // Within 3 units the point counts as reached and is replaced; the agent is sent to the new
        // point on a later frame.
        if (Vector3.Distance(transform.position, wanderPoint) < 3f)
        {
            wanderPoint = RandomWanderPoint();
        }
        else
        {
            agent.SetDestination(wanderPoint);
        }
    }
    void OnCollisionEnter(Collision col)
    {
        wanderPoint = RandomWanderPoint();
    }
    void OnTriggerEnter(Collider collider)
    {
        // Only locks on while not already tracking, so the first such trigger keeps the target
        // until the agent slows down. The position is copied once and does not follow the object.
        if (collider.gameObject.tag == "Environement" && tracking == false)
        {
            tracking = true;
            trackedPoint = collider.gameObject.transform.position;

        }
    }
    public Vector3 RandomWanderPoint()
    {
        // A random point within wanderRadius of the snake is snapped to the nearest NavMesh
        // position within the same radius.
        Vector3 randomPoint = Random.insideUnitSphere * wanderRadius + transform.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomPoint, out hit, wanderRadius, NavMesh.AllAreas);
        // Keeps the snake's own height and takes only x and z from the NavMesh hit.
        return new Vector3(hit.position.x, transform.position.y, hit.position.z);
    }

    public void AddNewPart()
    {
        // New parts spawn at the world origin with the head's rotation and scale, parented under
        // this object and appended at the tail.
        Transform NewPart = Instantiate(PartBodyPrefab, Vector3.zero, SnakeParts[0].rotation).transform;
        NewPart.localScale = SnakeParts[0].localScale;
        NewPart.SetParent(transform);
        // Add to the List
        SnakeParts.Add(NewPart);
        NewPart.gameObject.GetComponent<Renderer>().material = transform.GetChild(0).gameObject.GetComponent<Renderer>().material;
    }
}
