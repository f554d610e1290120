/*
 * Declares an empty component that adds no behavior to its object.
 */
using UnityEngine;

public class CheckTriggering : MonoBehaviour
{   
}
