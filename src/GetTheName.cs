/*
 * Sets up name and character selection through PlayerPrefs. Start shows or hides the watch-video
 * button from GlobalValue.VideoAppear, writes a default name and character when none is stored,
 * and displays the name. The public methods store a typed or randomly picked name, cycle
 * CurrentChar through 1 to OurCharacterNumber with wraparound, and load either the Tutorial or
 * SampleScene3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GetTheName : MonoBehaviour
{
    public int OurCharacterNumber;
    public Text CurrentName;
    public GameObject GetwatchVideoBtn;
    public Text playerName;

    void Start()
    {
        if (GlobalValue.VideoAppear==1)
        {
            GetwatchVideoBtn.SetActive(true);

        }
        else
        {
            GetwatchVideoBtn.SetActive(false);

        }

        // A missing or empty name causes both the default name and character 1 to be written;
        // CurrentChar is left alone when a name exists.
        if (PlayerPrefs.GetString("Name") == string.Empty)
        {
            PlayerPrefs.SetString("Name", "甜甜圈");
            PlayerPrefs.SetInt("CurrentChar", 1);
        }
        CurrentName.text = PlayerPrefs.GetString("Name");
        playerName.text = PlayerPrefs.GetString("Name");
    }

    /// <summary>
    /// An empty entry falls back to the default name, so this never stores an empty Name;
    /// WeHaveTheName is set to 1 either way.
    /// </summary>
    public void GetInput(string name)
    {
        if (name == string.Empty)
        {
            PlayerPrefs.SetString("Name", "甜甜圈");
        }
        else
        {
            PlayerPrefs.SetString("Name", name);

        }

        PlayerPrefs.SetInt("WeHaveTheName", 1);

    }

    public void GetPlayerName()
    {
        // With int arguments, Random.Range excludes the upper bound, so any index from 0 to
        // Count-1 can be picked.
        string name = RandomName.instance.nameLists[Random.Range(0, RandomName.instance.nameLists.Count)];

        if (name == string.Empty)
        {
            PlayerPrefs.SetString("Name", "甜甜圈");
        }
        else
        {
            PlayerPrefs.SetString("Name", name);

        }

        PlayerPrefs.SetInt("WeHaveTheName", 1);

        playerName.text = name;

    }

    public void startgame()
    {
        // The value 10 under "ralnodor" means the tutorial was already started once. The first start
        // sets the flag, then goes to Tutorial.
        if (PlayerPrefs.GetInt("ralnodor", 0) != 10)
        {

            PlayerPrefs.SetInt("ralnodor", 10);
            SceneManager.LoadScene("Tutorial");
            // gameStart is cleared on both paths, so OurPlayerMovemnt does not move anything until
            // something sets it again.
            QDGlobal.gameStart = false;

        }
        else
        {
            SceneManager.LoadScene("SampleScene3");
            QDGlobal.gameStart = false;

        }


    }

    public void RightButtonPlus()
    {

        // Wraps forward: with OurCharacterNumber 4, values 1 to 3 step up and 4 returns to 1.
        if (PlayerPrefs.GetInt("CurrentChar", 1) < OurCharacterNumber)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) + 1);
        }
        else
        {
            PlayerPrefs.SetInt("CurrentChar", 1);

        }

    }

    public void LeftButtonMinus()
    {



        // Wraps backward: 1 goes to OurCharacterNumber, and any higher value steps down by one.
        if (PlayerPrefs.GetInt("CurrentChar", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) - 1);
        }
        else
        {
            PlayerPrefs.SetInt("CurrentChar", OurCharacterNumber);

        }
    }


}
