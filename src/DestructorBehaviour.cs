/*
 * Controls the short-lived polygon that ExampleMesh spawns. In scenes whose name contains
 * SampleScene, it fades a one-pixel texture out over one second and then destroys itself; in other
 * scenes, a tween fades it in and back out before destruction. While it is alive, each
 * Environement trigger it touches is destroyed with an explosion and its parent is recolored. In
 * SampleScene scenes the controller also gains score and length, with camera, ranking, sound and
 * vibration feedback for the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class DestructorBehaviour : MonoBehaviour
{
    [SerializeField] public GameObject explosionparticle;
    [SerializeField] public Texture2D texture;
    [SerializeField] public Color color;

    [SerializeField] public SnakeController controller;

    private float _timer;
    void Start()
    {
        // Scenes whose name contains SampleScene are faded by Update instead, so the coroutine
        // runs only outside them.
        if (!SceneManager.GetActiveScene().name.Contains("SampleScene"))
        {
            StartCoroutine("FadeAndDestroy");
        }
    }

    IEnumerator FadeAndDestroy()
    {
        GetComponent<Renderer>().material.DOFade(1, 0.5f);
        yield return new WaitForSecondsRealtime(0.5f);
        GetComponent<Renderer>().material.DOFade(0, 0.5f);
        yield return new WaitForSecondsRealtime(0.5f);


        Destroy(this.gameObject);

    }



    private void Update()
    {
        if (SceneManager.GetActiveScene().name.Contains("SampleScene"))
        {
            _timer += Time.deltaTime;
            // Alpha falls linearly with the timer: at 0.25 seconds it is 0.75, and after one
            // second it goes negative, which is when the object is destroyed.
            Color newColor = new Color(color.r, color.g, color.b, 1f - _timer / 1f);
            texture.SetPixel(0, 0, newColor);
            texture.Apply();
            GetComponent<Renderer>().material.mainTexture = texture;
            if (_timer > 1f)
            {
                Destroy(gameObject);
            }
        }

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Environement")
       {
            if (SceneManager.GetActiveScene().name.Contains("SampleScene"))
            {
                // The hit object's parent takes the controller's material color, and the
                // controller gains 10 points.
                col.transform.parent.GetComponent<MeshRenderer>().material.color = controller.gameObject.GetComponent<SnakeController>().Mat.col;
                controller.gameObject.GetComponent<SnakeController>().Score += 10;

                Instantiate(explosionparticle, col.gameObject.transform.parent.position, transform.rotation);
                Destroy(col.gameObject);

                controller.Grow(1);

                // Camera resizing, rank refresh, sound and vibration happen only when the
                // controller's object is tagged Player.
                if (controller.gameObject.tag == "Player")
                {
                    Camera.main.GetComponent<QDCameraFollow>().DoSize();
                    Camera.main.GetComponent<QDGlobal>().RankRefresh();
                    Camera.main.GetComponent<AudioSource>().Play();

                    vibrator();


                }

            }
            else if (SceneManager.GetActiveScene().name == "Tutorial")
            {
                // In the Tutorial scene the recolor is always yellow, and there is no score or
                // growth.
                col.transform.parent.GetComponent<MeshRenderer>().material.color = Color.yellow;


                Instantiate(explosionparticle, col.gameObject.transform.parent.position, transform.rotation);
                Destroy(col.gameObject);

                Camera.main.GetComponent<AudioSource>().Play();
                vibrator();


            }

        }
    }

    /// <summary>
    /// Calls show_Phone_Vibrator on the current Android activity through the Unity player class, so
    /// that activity must define the method.
    /// </summary>
    void vibrator()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("show_Phone_Vibrator");
        }

    }
}
