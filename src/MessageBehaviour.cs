using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sits on the win or lose message, which stays hidden until the round ends.
/// </summary>
public class MessageBehaviour : MonoBehaviour
{
    public void trig()
    {
        gameObject.SetActive(true);
        // A short pop: up by 20% and back.
        transform.DOScale(transform.localScale.x * 1.2f, .15f).SetLoops(2, LoopType.Yoyo);
    }
}
