/*
 * Keeps exactly one background music object alive across scene loads, and sets its volume from
 * GlobalValue.AllSoundPlay.
 */
using UnityEngine;


public class GameBGM : MonoBehaviour {

	public static GameBGM instance;

	private void Awake() 

    {  

	    if (instance)  
        { 
	      // A second copy, for example from reloading the scene that holds it, is destroyed before
	      // it can reach Start.
	      DestroyImmediate(this.gameObject);  
	      return;  
	    }  
	    DontDestroyOnLoad(this.gameObject);  
	    instance = this;  
	}  

	private void Start() 

    {  


		if(GlobalValue.AllSoundPlay==false)
		{
			this.gameObject.GetComponent<AudioSource>().volume=1;
		}

		else
		{
        	this.gameObject.GetComponent<AudioSource>().volume=0;
		}

	}

	
	
}
