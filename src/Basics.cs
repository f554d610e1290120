/*
 * Starts two endless yoyo tweens that each move a cube by the same relative offset of (-2, 2, 0)
 * over one second, once through the DOMove shortcut and once through the generic DOTween.To
 * getter/setter form.
 */
using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{


    public Transform cubeA;
    public Transform cubeB;






    private void Start()
    {
        // Because autoKill is false, these tweens stay alive after they complete, so they can be
        // replayed instead of rebuilt.
        DOTween.Init(autoKill: false, useSafeMode: true, logBehaviour: LogBehaviour.ErrorsOnly);

        // Relative tween - slick one-line version
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // Same as:
        DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }

}
