/*
 * Runs a round. FirstStep spawns the player and ball and aims the camera at the player, and
 * ActivatingPlayers fills both teams from their spawn points shortly after. Update counts down the
 * clock into the static timer text, revives inactive team A members, and requests ads once the
 * game is over. Reset destroys both teams and the player, then starts again from FirstStep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public Transform[] teamASpawnPos;
    public Transform[] teamBSpawnPos;

    public GameObject teamAPlayerPrefab;
    public GameObject teamBPlayerPrefab;

    public GameObject ballPrefab;
    public GameObject playerPrefab;

    public List<GameObject> teamA;
    public List<GameObject> teamB;

    public Transform TeamAgroup;
    public Transform TeamBgroup;

    public Material groundMat;

    public float timeLeft;
    [HideInInspector] public static string timer = null;

    public bool gameOver;

    public int teamAScore;
    public int teamBScore;
    CanvasScript cScript;
    public bool AddScore;
    GameObject player;
    bool isShowAds;
    public Service service;
    float num;
    int numB = 1;

    void Start()
    {
        cScript = FindObjectOfType<CanvasScript>();
        // Game time runs 1.5 times faster, which also speeds the clock: a timeLeft of 60 runs out
        // after 40 real seconds.
        Time.timeScale = 1.5f;
        player = GameObject.FindWithTag("Player");
    }

    public void FirstStep()
    {
        GameObject player = Instantiate(playerPrefab);
        player.transform.position = new Vector3(-10f, 1.55f, 0f);
        player.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().enabled = true;
        FindObjectOfType<CameraController>().target = player.transform;

        GameObject ball = Instantiate(ballPrefab);
        ball.transform.position = new Vector3(0f, 0.2f, 0f);
        ball.transform.eulerAngles = new Vector3(90f, 0f, 0f);
        StartCoroutine(ActivatingPlayers());
    }

    void Update()
    {
        if (cScript.startGame)
        {
            TimeCounter();
        }

        ResetPosition(TeamAgroup);

        // isShowAds is never cleared, so ads are requested at most once per GameManager.
        if (gameOver && !isShowAds)
        {
            isShowAds = true;
            service.CallShowAds();
        }
    }

    /// <summary>
    /// Runs every frame on TeamAgroup. Each inactive child is reactivated, made kinematic, given
    /// the with-ball run animation and moved to one of the last two spawn points. With five points
    /// the index is 3 or 4, since integer Random.Range excludes its max.
    /// </summary>
    public void ResetPosition(Transform tf)
    {
        foreach(Transform child in tf)
        {
            if (!child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(true);
                child.GetComponent<Rigidbody>().isKinematic = true;
                child.GetComponent<AICollisionController>().characterAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;
                child.transform.position = teamASpawnPos[UnityEngine.Random.Range(teamASpawnPos.Length-2, teamASpawnPos.Length)].position;
                child.transform.rotation = teamASpawnPos[UnityEngine.Random.Range(teamASpawnPos.Length-2, teamASpawnPos.Length)].rotation;
            }
        }
    }

    public void TimeCounter()
    {
        // Example: timeLeft 75.4 gives 1 min 15 s, shown as "01 : 15". Below zero, gameOver is set
        // and timer keeps its last text.
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        {
            gameOver = true;
        }
        else
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(timeLeft);
            timer = timeSpan.Minutes.ToString("00") + " : " + timeSpan.Seconds.ToString("00");
        }
    }

    #region Creating Players
    public IEnumerator ActivatingPlayers()
    {
        yield return new WaitForSeconds(.1f);
        CreatingPlayers(teamASpawnPos, true, teamAPlayerPrefab, "TeamA");
        CreatingPlayers(teamBSpawnPos, false, teamBPlayerPrefab, "TeamB");
    }

    public void CreatePlayerTeamB()
    {
        // numB starts at 1, so calls alternate between the second-to-last spawn point and the last
        // one.
        CreatePlayerTwo(teamBSpawnPos, false, teamBPlayerPrefab, "TeamB", numB % 2);
        numB++;
    }

    void CreatePlayerTwo(Transform[] team, bool isTeamA, GameObject prefab, string name, int num)
    {
        // Integer Random.Range excludes its max, so speed is 2, 3 or 4.
        int random = UnityEngine.Random.Range(2, 5);
        GameObject newPlayer = Instantiate(prefab);
        int number = 0;
        if (num == 0)
        {
            number = team.Length - 1; 
        }
        else
        {
            number = team.Length - 2;
        }
        newPlayer.transform.position = team[number].position;
        newPlayer.transform.rotation = team[number].rotation;
        newPlayer.GetComponent<Data>().isTeamA = isTeamA;
        newPlayer.GetComponent<AIController>().speed = random;

        if (isTeamA)
        {
            teamA.Add(newPlayer);
            newPlayer.transform.parent = TeamAgroup;
        }
        else
        {
            teamB.Add(newPlayer);
            newPlayer.transform.parent = TeamBgroup;
        }
    }

    void CreatingPlayers(Transform[] team, bool isTeamA ,GameObject prefab, string name)
    {
        for (int i = 0; i < team.Length; i++)
        {
            int random = UnityEngine.Random.Range(2, 5);
            GameObject newPlayer = Instantiate(prefab);
            newPlayer.transform.position = team[i].position;
            newPlayer.transform.rotation = team[i].rotation;
            newPlayer.name = name + (i);
            newPlayer.GetComponent<Data>().isTeamA = isTeamA;
            newPlayer.GetComponent<AIController>().speed = random;

            if (isTeamA)
            {
                teamA.Add(newPlayer);
                newPlayer.transform.parent = TeamAgroup;
            }
            else
            {
                teamB.Add(newPlayer);
                newPlayer.transform.parent = TeamBgroup;
            }
        }
    }
    #endregion

    public IEnumerator Reset()
    {
        // WaitForSeconds uses scaled time, so after a player touchdown sets timeScale to 0.5, this
        // half second lasts one real second.
        yield return new WaitForSeconds(.5f);
        Time.timeScale = 1.5f;
        WinCamera.instance.GetComponent<Camera>().depth = -1;
        AddScore = false;
        // CleaningAll must run before FirstStep because it destroys whichever PlayerMovement
        // object it finds, which could otherwise be the new player.
        CleaningAll();
        FirstStep();
    }

    public void CleaningAll()
    {
        for (int i = 0; i < teamA.Count; i++)
        {
            Destroy(teamA[i]);
        }

        for (int i = 0; i < teamB.Count; i++)
        {
            Destroy(teamB[i]);
        }

        teamA.Clear();
        teamB.Clear();
        // Destroy takes effect at frame end, so the old player still exists while FirstStep spawns
        // the new one.
        Destroy(FindObjectOfType<PlayerMovement>().gameObject);
    }
}
