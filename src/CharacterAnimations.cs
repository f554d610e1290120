/*
 * Turns requested states into Animator triggers. Other scripts write currentState, and each
 * physics step fires a trigger only when that state differs from the last one sent, so a state set
 * every frame fires once.
 */
using UnityEngine;

public class CharacterAnimations : MonoBehaviour
{
    public static CharacterAnimations instance;
    Animator thisAnimator;

    public enum AnimationState
    {
        Idle1, Idle2, WithBallRunning, WithoutBallRunning, None,
    }

    public AnimationState currentState, previousState;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        currentState = AnimationState.None;
        thisAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        CharacterAnimationState();
    }

    public void CharacterAnimationState()
    {
        if (currentState != previousState)
        {
            switch (currentState)
            {
                case AnimationState.Idle1:
                    thisAnimator.SetTrigger("Idle1");
                    break;
                case AnimationState.Idle2:
                    thisAnimator.SetTrigger("Idle2");
                    break;
                case AnimationState.WithBallRunning:
                    thisAnimator.SetTrigger("RunningWithBall");
                    break;
                case AnimationState.WithoutBallRunning:
                    thisAnimator.SetTrigger("RunningWithoutBall");
                    break;
                // None lands here. Start sets None while previousState defaults to Idle1, the
                // first enum value, so the first step fires Idle1 and records None.
                default:
                    thisAnimator.SetTrigger("Idle1");
                    break;
            }
            previousState = currentState;
        }
    }
}
