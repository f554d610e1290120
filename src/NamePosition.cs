/*
 * Holds one public name string on an object and has no behavior.
 */
using UnityEngine;

public class NamePosition : MonoBehaviour
{
    public string name;
}
