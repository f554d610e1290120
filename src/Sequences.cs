using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{


    //Slim test object
    public Transform target;


    void Start()
    {
        
        // ///////////////
        // Create a sequence with some simple movements
        // ///////////////
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(target.DOMoveY(2, 1)); // Move on Y
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1)); // At the same time rotate
        mySequence.Append(target.DOScaleY(0.2f, 1)); // Then squatch the object
        // Duration() is read after the two appends, so it is 2 seconds. The X move starting at 0
        // spans both of them.
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative()); // Throw in a horizontal movement that lasts the whole sequence
        
        //Loops the whole sequence 4 times with yoyo
        mySequence.SetLoops(4, LoopType.Yoyo);

    }



}
