using UnityEngine;

/// <summary>
/// Sits on the win or lose message, which stays hidden until the round ends.
/// </summary>
public class MessageBehaviour : MonoBehaviour
{
    public void trig()
    {
        gameObject.SetActive(true);
    }
}
