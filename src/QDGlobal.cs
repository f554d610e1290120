using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the snake game's main camera. It holds the snakes for the ranking and the explosion
/// that cleared pieces show, and in SampleScene scenes it runs the 90 s round.
/// </summary>
public class QDGlobal : MonoBehaviour
{
    public static bool gameStart;
    public GameObject[] OurPlayers;
    public GameObject explosionColor;
    public int timer = 90;
    public Text timerText;
    // The results panel, which holds TimeOut.
    public GameObject ResultPanel;

    void Start()
    {
        gameStart = true;
        if (SceneManager.GetActiveScene().name.Contains("SampleScene"))
        {
            StartCoroutine("StartTimer");
        }
    }

    /// <summary>
    /// By SnakeController.Score ascending, so the leader ends up last.
    /// </summary>
    int ScoreComparison(GameObject a, GameObject b)
    {
        return a.GetComponent<SnakeController>().Score.CompareTo(b.GetComponent<SnakeController>().Score);
    }

    public void RankRefresh()
    {
        System.Array.Sort(OurPlayers, ScoreComparison);
    }

    IEnumerator StartTimer()
    {
        yield return new WaitForSeconds(1.0f);
        if (timer > 0)
        {
            timer = timer - 1;
            // timer/60 is integer division. For example, 89 shows as "1 : 29".
            timerText.text = Mathf.Floor(timer / 60).ToString("0") + " : " + (timer % 60).ToString("00");
            StartCoroutine("StartTimer");
        }
        else if (timer == 0)
        {
            // The round ends a second after the clock shows "0 : 00", as Global's does.
            gameStart = false;
            RankRefresh();
            ResultPanel.SetActive(true);
        }
    }
}
