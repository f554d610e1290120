using UnityEngine;

/// <summary>
/// Whether the character it sits on is still locked. A rewarded video unlocks it.
/// </summary>
public class PlayerLock : MonoBehaviour
{
    public bool isLock;
}
