/*
 * While the primary mouse button is held, moves the player from an on-screen fixed joystick: it
 * faces the stick direction and moves forward through the CharacterController. The carrying flag
 * chooses the run or idle animation and whether the speed-bubble effect shows.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public static PlayerMovement instance;
    public float speed = 6;
    public float maxSpeed = 0.001f;
    [HideInInspector] public CharacterController controller;
    [HideInInspector] public Rigidbody rigidBody;
    PlayerController playerConScript;
    CharacterAnimations charAnimScript;
    public ParticleSystem speedBubble;
    public Joystick joystick;
    public Rigidbody rb;
    private Vector3 moveDirection = Vector3.zero;
    private Transform parent;
    private static GameObject go;
    
    void Awake()
    {
        instance = this;
        // Needs objects named Canvas and Fixed Joystick at Awake. go is static, so the last
        // PlayerMovement to wake sets it for all.
        parent = GameObject.Find("Canvas").transform;
        go = GameObject.Find("Fixed Joystick");
    }

    // Start is called before the first frame update
    void Start()
    {
        playerConScript = GetComponent<PlayerController>();
        charAnimScript = GetComponentInChildren<CharacterAnimations>();
        controller = GetComponent<CharacterController>();
        rigidBody = GetComponent<Rigidbody>();
        charAnimScript.currentState = CharacterAnimations.AnimationState.Idle2;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LateUpdate()
    {
        // Height is set to 1.55 on every frame where y is not exactly zero.
        if (transform.position.y != 0)
        {
            transform.position = new Vector3(transform.position.x, 1.55f, transform.position.z);
        }

        if (Input.GetMouseButton(0) && !playerConScript.playerMovingBack)
        {

            float deg;
            float vertical = go.GetComponent<FixedJoystick>().Vertical;

            // Upper stick half uses the angle from (-1,0), lower half the angle from (1,0) plus
            // 180. Stick up (0,1) gives yaw 90, facing +x like the spawned player; stick right
            // gives 180 (-z); stick down gives 270 (-x).
            if (vertical >= 0)
            {
                deg = Vector2.Angle(new Vector2(go.GetComponent<FixedJoystick>().Horizontal, go.GetComponent<FixedJoystick>().Vertical), new Vector2(-1, 0));
            }
            else
            {
                deg = Vector2.Angle(new Vector2(go.GetComponent<FixedJoystick>().Horizontal, go.GetComponent<FixedJoystick>().Vertical), new Vector2(1, 0)) + 180f;
            }
            transform.rotation = Quaternion.Euler(0, deg, 0);
            // The default speed of 6 moves 9 units per real second at timeScale 1.5.
            controller.Move(transform.forward * speed * Time.deltaTime);
            if (playerConScript.isCarringBall)
            {
                charAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;
                speedBubble.gameObject.SetActive(true);
            }
            else
            {
                charAnimScript.currentState = CharacterAnimations.AnimationState.WithoutBallRunning;
                speedBubble.gameObject.SetActive(true);
            }
        }
        else
        {
            // Without input a carrier keeps the with-ball run and bubble; only an idle non-carrier
            // hides the bubble.
            if (playerConScript.isCarringBall)
            {
                charAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;
                speedBubble.gameObject.SetActive(true);
            }
            else
            {
                charAnimScript.currentState = CharacterAnimations.AnimationState.Idle1;
                speedBubble.gameObject.SetActive(false);
            }
        }
    }
}
