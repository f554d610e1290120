using UnityEngine;

/// <summary>
/// The touchdown camera. The scorer places it at its position + winoffset and raises its depth.
/// </summary>
public class WinCamera : MonoBehaviour
{
    public static WinCamera instance;
    public Vector3 winoffset;

    void Awake()
    {
        instance = this;
    }
}
