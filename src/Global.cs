/*
 * Drives both the menu scene and the gameplay scene; Start checks the active scene's name to
 * choose between them. In gameplay it runs a one-second countdown coroutine, ranks the rings by
 * toy count, and ends the round as a win or a loss. In the menu it manages the saved name, cycles
 * through characters, and checks kill-based unlocks. All of these are stored in PlayerPrefs under
 * keys such as CurrentChar, MyKilled and UnLock plus an index. The counters and the static fields
 * are shared with ChildBehaviourAi.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random=UnityEngine.Random;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Global : MonoBehaviour 
{
		/// <summary>
		/// Both fields are static, so they outlive scene loads. ChildBehaviourAi reads gameStart
		/// before it triggers a win.
		/// </summary>
		public static bool gameStart=true;
		public static int  timer = 5;
		public GameObject lockImage;
		public GameObject newImage;
		public GameObject GetVideotoReward;
		/// <summary>
		/// Indexed by the character index (CurrentChar minus 1). It holds the MyKilled total needed
		/// to unlock each character.
		/// </summary>
		public int[] CurrentReNum;//击杀解锁
		public Text CurrentNum;//击杀解锁
		public Text CurrentRequire;//击杀解锁
		public Text CurrentLevel;
		public Text timerText;
		public Text currentName;
		public Text allKilled;
		public Text myKilled;
		public int NumberOfPlayers;
		public int NumberOfMykilled;
		public GameObject first;
		public GameObject second;
		public GameObject third;
		public GameObject fourth;
		public GameObject Fifth;
		public int OurCharacterNumber;
		public GameObject[] OurPlayers;
		public List<Sprite> OurCharacterSprites;
		public GameObject YouWon;
		public GameObject YouLose;
		public GameObject TapToContinue;
		public GameObject GetVideo;
		public GameObject PLayerMainMenu;
		public Text playerName;
		bool isOneGame;
	

	// Use this for initialization
	void Start () 
	{

		NumberOfMykilled=0;
		Application.targetFrameRate = 60;
		if(SceneManager.GetActiveScene().name=="SampleScene")
		{
			CurrentLevel.text="第 "+PlayerPrefs.GetInt("CurrentLevel", 1)+" 关";

    		gameStart=true;
    		// The round lasts 90 seconds. Each StartTimer step takes one second off this count.
    		timer=90;
    		starttimer();
		}
		else
		{
			if(GlobalValue.VideoAppear==1)
			{
			   GetVideotoReward.SetActive(true);
			}	
			else
			{
				GetVideotoReward.SetActive(false);
			}
			// PlayerPrefs.GetString returns an empty string for a missing key, so a first launch
			// stores the default name.
			if(PlayerPrefs.GetString("MNName")==string.Empty)
			{
				PlayerPrefs.SetString("MNName", "迷你");
			}
			currentName.text=PlayerPrefs.GetString("MNName");	 
			playerName.text=PlayerPrefs.GetString("MNName");
			RefreshLockState();

			for(int i=0; i<PLayerMainMenu.transform.childCount;i++)
			{
				// CurrentChar is 1-based, with a default of 1. Subtracting 1 gives the index into
				// OurCharacterSprites.
				PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar",1)-1];
			}

		}

	}




    /// <summary>
    /// Arms the once-per-round ad flag that CallShowAds uses, then starts the self-restarting
    /// countdown.
    /// </summary>
    public void starttimer()
    {
		isOneGame=true;
        StartCoroutine("StartTimer");
    }

    public void GetInput(string name)
    {
		if(name==string.Empty)
		{
			PlayerPrefs.SetString("MNName", "迷你");
		}
		else
		{
        	PlayerPrefs.SetString("MNName", name);
		}
    }
    public void GetPlayerName()
    {
		// An empty pick stores the default name, but the label still shows the pick as drawn.
		string Name=RandomName.instance.nameLists[Random.Range(0,RandomName.instance.nameLists.Count)];
		if(Name==string.Empty)
		{
			PlayerPrefs.SetString("MNName", "迷你");
		}
		else
		{
				PlayerPrefs.SetString("MNName", Name);
		}
		playerName.text=Name;    

    }


	public void startgame()
	{
		// Character index 0 is always playable. Any other index needs its UnLock key set to 1.
		if(PlayerPrefs.GetInt("UnLock"+ (PlayerPrefs.GetInt("CurrentChar", 1)-1))==1||PlayerPrefs.GetInt("CurrentChar", 1)-1==0)
		{
   			SceneManager.LoadScene("SampleScene");
		}
		else
		{
			// For a locked character, the current Android activity's showToast method is called
			// through JNI instead of loading the scene.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
            jo.Call("showToast", "该玩具未解锁");
		}  

	}
	public  void TapToContinueF()
	{
		SceneManager.LoadScene("MNMainMenu");
	}


	public void GameOver()
	{
		CallShowAds();
		gameStart=false;
		YouLose.GetComponent<MessageBehaviour>().trig();
		TapToContinue.SetActive(true);
		if(GlobalValue.VideoAppear==1)
		{
			GetVideo.SetActive(true);
		}
	}
	private void CallShowAds() {
		// The interstitial is shown at most once per round. starttimer arms the flag, and the
		// round's one result, a win or a loss, uses it.
		if(isOneGame) {
			isOneGame=false;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
            jo.Call("show_Inter_Ad");
		}
	}
	public void GameWin()  
	{
		CallShowAds();
		gameStart=false;
		YouWon.GetComponent<MessageBehaviour>().trig();
		TapToContinue.SetActive(true);
		// Each win moves the saved level up by one. The level label reads it in the next gameplay
		// Start.
		PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 1)+ 1);
		if(GlobalValue.VideoAppear==1)
		{
			GetVideo.SetActive(true);
		}
	}


    /// <summary>
    /// Orders by the child count of each ring's first child, with null entries placed first. The
    /// sort is therefore ascending, and the biggest ring ends up last.
    /// </summary>
    int  killedcomparaison(GameObject a, GameObject b) 
    { 

        if (a == null) 
        { 
            return b == null ? 0 : -1; 
        } 
        if (b == null) 
        { 
            return 1; 
        } 
        int scorea = a.transform.GetChild(0).transform.childCount; 
        int scoreb = b.transform.GetChild(0).transform.childCount; 
        return scorea.CompareTo(scoreb); 
    } 

	public void RankRefresh()
	{
		// The array is sorted in place. StartTimer relies on this order when it reads the last
		// element as the leader.
		Array.Sort(OurPlayers, killedcomparaison);

		// The top five are read from the end of the array, so OurPlayers must hold at least five
		// entries.
		first.GetComponent<Text>().text="1 - "+OurPlayers[OurPlayers.Length-1].transform.GetChild(1).GetComponent<NamePosition>().name+" ("+OurPlayers[OurPlayers.Length-1].transform.GetChild(0).childCount+")";
		second.GetComponent<Text>().text="2 - "+OurPlayers[OurPlayers.Length-2].transform.GetChild(1).GetComponent<NamePosition>().name+" ("+OurPlayers[OurPlayers.Length-2].transform.GetChild(0).childCount+")";
		third.GetComponent<Text>().text="3 - "+OurPlayers[OurPlayers.Length-3].transform.GetChild(1).GetComponent<NamePosition>().name+" ("+OurPlayers[OurPlayers.Length-3].transform.GetChild(0).childCount+")";
		fourth.GetComponent<Text>().text="4 - "+OurPlayers[OurPlayers.Length-4].transform.GetChild(1).GetComponent<NamePosition>().name+" ("+OurPlayers[OurPlayers.Length-4].transform.GetChild(0).childCount+")";
		Fifth.GetComponent<Text>().text="5 - "+OurPlayers[OurPlayers.Length-5].transform.GetChild(1).GetComponent<NamePosition>().name+" ("+OurPlayers[OurPlayers.Length-5].transform.GetChild(0).childCount+")";
	}



	public void RefreshLockState()
	{
		// Index 0 has no lock: every lock indicator is cleared, and no kill requirement is shown.
		if(PlayerPrefs.GetInt("CurrentChar",1)-1==0)
		{

			CurrentNum.text=string.Empty;
			lockImage.SetActive(false);
			newImage.SetActive(false);
			CurrentRequire.text=string.Empty;
		}
		else
		{
			 // Shows progress as the saved MyKilled total against the threshold for the current
			 // index.
			 CurrentNum.text=PlayerPrefs.GetInt("MyKilled", 0)+"/ "+CurrentReNum[PlayerPrefs.GetInt("CurrentChar",1)-1];

			if(PlayerPrefs.GetInt("UnLock"+ (PlayerPrefs.GetInt("CurrentChar", 1)-1))==1)
			{
				lockImage.SetActive(false);
				newImage.SetActive(false);
				CurrentRequire.text=string.Empty;
			}

			// These two checks both read the flag as it was before this call. An unlock therefore
			// shows the new marker once, and later calls take the branch above. For example, with
			// 12 kills against a threshold of 10 and UnLock2 at 0, the marker shows and UnLock2 is
			// set to 1.
			if(PlayerPrefs.GetInt("UnLock"+ (PlayerPrefs.GetInt("CurrentChar", 1)-1))==0 && PlayerPrefs.GetInt("MyKilled", 0)< CurrentReNum[PlayerPrefs.GetInt("CurrentChar",1)-1])
			{
				lockImage.SetActive(true);
				newImage.SetActive(false);
				CurrentRequire.text="累计击杀"+CurrentReNum[PlayerPrefs.GetInt("CurrentChar",1)-1]+"个敌人解锁";
			} 


			if(PlayerPrefs.GetInt("UnLock"+ (PlayerPrefs.GetInt("CurrentChar", 1)-1))==0 && PlayerPrefs.GetInt("MyKilled", 0)>= CurrentReNum[PlayerPrefs.GetInt("CurrentChar",1)-1])
			{
				lockImage.SetActive(false);
				newImage.SetActive(true);
				CurrentRequire.text="累计击杀"+CurrentReNum[PlayerPrefs.GetInt("CurrentChar",1)-1]+"个敌人解锁";
				PlayerPrefs.SetInt("UnLock"+ (PlayerPrefs.GetInt("CurrentChar", 1)-1) , 1);
                PlayerPrefs.SetInt("CurrentUnlock",PlayerPrefs.GetInt("CurrentChar", 1)-1);
			} 

		}
	}




	public void RightButtonPlus()
	{
		// Stepping right wraps from OurCharacterNumber back to 1, so OurCharacterSprites needs
		// OurCharacterNumber entries.
		if(PlayerPrefs.GetInt("CurrentChar",1)<OurCharacterNumber)
		{
			PlayerPrefs.SetInt("CurrentChar",PlayerPrefs.GetInt("CurrentChar",1)+1);
			for(int i=0; i<PLayerMainMenu.transform.childCount;i++)
			{
				PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar",1)-1];
			}
		}
		else
		{
			PlayerPrefs.SetInt("CurrentChar",1);
			for(int i=0; i<PLayerMainMenu.transform.childCount;i++)
			{
				PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar",1)-1];
			}
		}


		RefreshLockState();
	}



	public void LeftButtonMinus()
	{
		// Stepping left wraps from 1 to OurCharacterNumber. Both directions refresh every menu
		// toy's sprite and the lock state.
		if(PlayerPrefs.GetInt("CurrentChar",1)>1)
		{
			PlayerPrefs.SetInt("CurrentChar",PlayerPrefs.GetInt("CurrentChar",1)-1);

			for(int i=0; i<PLayerMainMenu.transform.childCount;i++)
			{
				PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar",1)-1];
			}
		}  

		else
		{
			PlayerPrefs.SetInt("CurrentChar",OurCharacterNumber);

			for(int i=0; i<PLayerMainMenu.transform.childCount;i++)
			{
				PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar",1)-1];
			}
		}

		RefreshLockState();
	}
	/// <summary>
	/// Each call waits one second, does one step, and starts a fresh copy of itself until timer
	/// reaches 0.
	/// </summary>
	IEnumerator StartTimer ()
	{

	   	yield return new WaitForSeconds(1.0f);
	   	// Ranks refresh on even seconds. At 0 a refresh runs just before the leader is checked, so
	   	// the result uses the current order.
	   	if(timer%2==0)
	   	{
	   		RankRefresh();
	   	}
	   	
		if(timer>0)
		{
			timer=timer-1;
			// timer/60 is integer division before Floor. For example, 75 shows as "1 : 15".
			timerText.text= Mathf.Floor(timer /60).ToString("0")+" : "+(timer%60).ToString("00");
			StartCoroutine("StartTimer");
		}
		else if(timer==0 && gameStart)
		{

			// The round is won only when the ring ranked first is tagged Player; otherwise it is
			// lost.
			if(OurPlayers[OurPlayers.Length-1].tag=="Player")
			{
				GameWin();
			}
			else
			{
				GameOver();
			}
		}




	}
	



	
}
