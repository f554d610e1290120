/*
 * Moves the first snake part through its Rigidbody and grows the body by cloning a prefab at the
 * tail. Nothing moves until QDGlobal.gameStart is true. The joystick sets velocity whenever both
 * of its axes are nonzero. While the mouse button is held, the part faces its flat velocity and
 * that velocity is remembered. On release, the remembered velocity keeps carrying it on the ground
 * plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class OurPlayerMovemnt : MonoBehaviour
{
    public float Speed;

    public List<Transform> SnakeParts = new List<Transform>();

    public GameObject PartBodyPrefab;
    private Transform CurPart;
    private Transform PrevPart;
    public int SnakeSize;
    private Vector3 VelocityExpectY;
    private Rigidbody rb;
    public Joystick joystick = null;
    private Vector3 StoredVellocity;

    public List<Material> mat; 
    void Awake()
    {
       
    }

    private void Start()
    {
        joystick = GameObject.FindObjectOfType<Joystick>();
        // SnakeParts[0] must be assigned beforehand and carry a Rigidbody; it is the part that
        // gets driven.
        rb = SnakeParts [0].GetComponent<Rigidbody>();
        // Before any input, release-mode motion goes along +Z at 90% of Speed, so Speed 10 gives
        // 9.
        StoredVellocity = new Vector3(0, 0, Speed*0.9f);
        // The existing part counts toward SnakeSize, so SnakeSize 5 adds four parts.
        for (int i = 0; i < SnakeSize - 1; i++) AddNewPart();
    }


    private void FixedUpdate()
    {
        Move();
    }

    public void Move()
    {

        if (QDGlobal.gameStart)
        {
            // Both axes must be nonzero, so a stick held exactly on one axis leaves velocity
            // unchanged.
            if (joystick.Horizontal != 0 && joystick.Vertical != 0)
            {
                rb.velocity = new Vector3(joystick.Horizontal * Speed, rb.velocity.y, joystick.Vertical * Speed);
                   
            }

            if (Input.GetMouseButton(0))
            {
                // The vertical component is dropped, so the facing only turns around the vertical
                // axis.
                VelocityExpectY = new Vector3(rb.velocity.x, 0, rb.velocity.z);

                // The 0.4 threshold stops a near-stop from replacing the remembered velocity.
                if (rb.velocity.magnitude > 0.4f)
                {
                    StoredVellocity = rb.velocity;
                }

                if (rb.velocity != Vector3.zero)
                {
                    SnakeParts[0].rotation = Quaternion.LookRotation(VelocityExpectY);
                }
            }
            else
            {

                // Released: moves with the remembered horizontal velocity and zero vertical
                // velocity.
                rb.velocity = new Vector3(StoredVellocity.x, 0, StoredVellocity.z);
            }

        }


    }


   

    public void AddNewPart()
    {


        // Each new part spawns at the current tail's pose and becomes the new tail, so repeated
        // calls extend the chain.
        Transform newPart = Instantiate(PartBodyPrefab, SnakeParts[SnakeParts.Count - 1].position, SnakeParts[SnakeParts.Count - 1].rotation).transform;
        newPart.SetParent(transform);
        SnakeParts.Add (newPart);
        newPart.transform.localScale = new Vector3(0.24f, 0.24f, 0.24f);

        // The new part takes the material of this object's first child.
        newPart.gameObject.GetComponent<Renderer>().material = transform.GetChild(0).gameObject.GetComponent<Renderer>().material;

    }






}
