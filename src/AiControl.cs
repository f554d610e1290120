using UnityEngine;
using DG.Tweening;

/// <summary>
/// An opponent of the toy game. Its ring (ChildBehaviourAi) reads RotationSpeed and makes it grow
/// or shrink as it picks up or drops toys.
/// </summary>
public class AiControl : MonoBehaviour
{
    public float RotationSpeed;

    public void Grow()
    {
        transform.DOScale(transform.localScale.x * 1.02f, .2f);
    }

    public void Small()
    {
        // 0.98039216 is 1/1.02, so one Small undoes one Grow.
        transform.DOScale(transform.localScale.x * 0.98039216f, .2f);
    }
}
