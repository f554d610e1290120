using UnityEngine;

/// <summary>
/// Turns to face target each frame and exposes the unit direction to it; target must be set.
/// </summary>
public class NormalizeVisualizer : MonoBehaviour
{
    public Vector3 OriginalVect;
    public Vector3 NormalizedVector;
    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.rotation = Quaternion.LookRotation(target.position - transform.position);
        NormalizedVector = (target.position - transform.position).normalized;
    }
}
