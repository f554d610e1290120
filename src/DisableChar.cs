/*
 * Each frame, shows the mesh only when the object's name matches the stored CurrentChar number
 * (default 1), for example name 3 for value 3.
 */
using UnityEngine;

public class DisableChar : MonoBehaviour
{   
    void Start()
    {
        
    }

     
    void Update()
    {
        if (this.gameObject.name != PlayerPrefs.GetInt("CurrentChar", 1).ToString())
        {
            this.GetComponent<MeshRenderer>().enabled = false;
        }
        else
        {
            this.GetComponent<MeshRenderer>().enabled = true;
        }
    }
}
