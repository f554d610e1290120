/*
 * Holds per-character team settings and flags; instance points at whichever Data component woke
 * last.
 */
using UnityEngine;

public class Data : MonoBehaviour
{
    public static Data instance;

    public string teamName;
    public Color teamColor;

    public Material teamMat;
    public Material teamEndMat;

    public bool isTeamA;
    public bool isCarringBall;
    public bool touchDown;

    private void Awake()
    {
        instance = this;
    }
}
