using UnityEngine;

/// <summary>
/// Simply waits for the needed time before disabling looped particle effects.
/// </summary>

//NOTE: It's humanly impossible to cover all kinds of specific implementations without putting an unreasonable amount of time into the effect project itself,
//and we wanted to focus on the particles, so, sorry, you either have to put a little bit of extra work yourself for your specific implementation, or simply
//not use auto-stopping looped effects at all - it might be simple enough to figure out on your own
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{

    public float effectDuration = 2.5f;  //Time before the Particle System is stopped
    private float timer;

    /// <summary>
    /// The countdown restarts on every enable, so a reused effect runs its full duration again.
    /// </summary>
    void OnEnable() {
        timer = effectDuration;
    }

    void Update() {
        // The positive guard means the stop runs once per enable. A duration of zero or less never
        // stops the effect.
        if(timer > 0f) {
            timer -= Time.deltaTime;
            if(timer <= 0f) {
                // Stop(true) also stops child systems. Particles already emitted are left to
                // finish on their own.
                GetComponent<ParticleSystem>().Stop(true);

                //Disable the movement script, if there is one
                CFX_Demo_Translate trans = gameObject.GetComponent<CFX_Demo_Translate>();
                if(trans != null) {
                    trans.enabled = false;
                }

            }
        }
    }

}
