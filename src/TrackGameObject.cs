/*
 * Places a screen-space name label over a world object. On Start it picks a random line from the
 * OurListOfNames text resource, or the saved MNName for the object named OurPlayerName. It then
 * copies the chosen text to the tracked object's NamePosition. LateUpdate then follows the object
 * with the main camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrackGameObject : MonoBehaviour
{
    public GameObject TrackObject;
    public Vector3 Offset;
    public List<string> names;
    public string[] lines;
    string TheNameTodisplay;
    Text name;
    void Start()
    {
        name = GetComponent<Text>();
        TextAsset textAsset = (TextAsset)Resources.Load("OurListOfNames");
        // Splits on '\n' only, so the chosen name can end with a '\r' from Windows line endings.
        lines = textAsset.text.Split('\n');
        TheNameTodisplay = lines[Random.Range(0,lines.Length)];
        if (this.gameObject.name == "OurPlayerName")
        {
            GetComponent<Text>().text = PlayerPrefs.GetString("MNName");
        }
        else
        {
            GetComponent<Text>().text = TheNameTodisplay;
        }
        // Gives the tracked object the same name the label shows.
        TrackObject.GetComponent<NamePosition>().name = GetComponent<Text>().text;
    }
    void LateUpdate()
    {
        if (TrackObject != null)
        {
            if (TrackObject.activeInHierarchy)
            {
                // Runs in LateUpdate so the label uses the object's position after this frame's
                // movement.
                gameObject.transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
            }
            else
            {
                // An inactive target sends the label to the screen projection of a far-off world
                // point instead of hiding it.
                gameObject.transform.position = Camera.main.WorldToScreenPoint(new Vector3(10000, 0, 0));
            }
        }
    }
}
