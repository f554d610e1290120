// Stand-in for Cartoon FX's demo movement script: moves its transform by speed (world units per second) each frame.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public Vector3 speed;

    void Update()
    {
        transform.position = transform.position + speed * Time.deltaTime;
    }
}
