/*
 * Keeps a single persistent copy: the first becomes instance and survives scene loads, and later
 * copies destroy themselves in Awake.
 */
using UnityEngine;

public class QDGameBGM : MonoBehaviour
{

    public static QDGameBGM instance;

    private void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
            
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
