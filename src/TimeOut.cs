/*
 * Fills a leaderboard once in Start from the QDGlobal on the main camera, and shows the
 * watch-video button only when GlobalValue.VideoAppear is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TimeOut : MonoBehaviour
{

	/// <summary>
	/// rankName[i] and rankScale[i] form one row, so rankScale must be at least as long as
	/// rankName.
	/// </summary>
	public Text[] rankName;
	public Text[] rankScale;
	public GameObject GetwatchVideoBtn;
	
	// Use this for initialization
	void Start(){

		// Any other value hides the button.
		if(GlobalValue.VideoAppear==1)
		{
			GetwatchVideoBtn.SetActive(true);
		}
		else
		{
			GetwatchVideoBtn.SetActive(false);
		}
		//不停循环获取比分排行榜里面的人物的名称和分数		
		for (int i = 0; i < rankName.Length; i++)
		{
			// Row i reads OurPlayers from the end: with 5 players and 3 rows, rows 0, 1 and 2 show
			// entries 4, 3 and 2, so OurPlayers needs at least rankName.Length entries.
			if(Camera.main.GetComponent<QDGlobal>().OurPlayers[Camera.main.GetComponent<QDGlobal>().OurPlayers.Length-i-1].tag=="Player")
			{
				// Each player needs child 0 holding a child 1 with NamePosition.
				rankName[i].text = Camera.main.GetComponent<QDGlobal>().OurPlayers[Camera.main.GetComponent<QDGlobal>().OurPlayers.Length - i - 1].transform.GetChild(0).transform.GetChild(1).GetComponent<NamePosition>().name;                           
				rankScale[i].text = Camera.main.GetComponent<QDGlobal>().OurPlayers[Camera.main.GetComponent<QDGlobal>().OurPlayers.Length - i - 1].GetComponent<SnakeController>().Score.ToString();                    
			}	
			else
			{
				rankName[i].text= Camera.main.GetComponent<QDGlobal>().OurPlayers[Camera.main.GetComponent<QDGlobal>().OurPlayers.Length - i - 1].transform.GetChild(0).transform.GetChild(1).GetComponent<NamePosition>().name;                           
				rankScale[i].text = Camera.main.GetComponent<QDGlobal>().OurPlayers[Camera.main.GetComponent<QDGlobal>().OurPlayers.Length - i - 1].GetComponent<SnakeController>().Score.ToString();                  
			}																													
		}
	}

	
	// Update is called once per frame
	void Update(){
											  
	}
}
