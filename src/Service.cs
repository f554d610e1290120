/*
 * Bridges the game to the Android activity. Each Call method gets UnityPlayer.currentActivity
 * through JNI and invokes a named Java method, and the matching Get methods parse string results.
 * order_num, order_num1 and order_num2 hold the pending purchase, video and comment numbers
 * between call and callback. A successful callback applies that number's reward, if it has one, to
 * Coin in PlayerPrefs, unlock keys or GlobalValue.TheRecordNumber, then resets the number to 99.
 * Awake loads the record array and, unless UnityEditor is set, sends the startup queries. Start
 * caches the scene-specific UI that GameExit reads.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Service : MonoBehaviour
{
    public static Service instance;

    /// <summary>
    /// Static, so the pending purchase survives scene loads. 99 means none pending, and
    /// GetPayCallback has branches only for 1 to 5.
    /// </summary>
    private static int order_num = 99;
    public static int order_num1 = 99;
    public static int order_num2 = 99;
    /// <summary>
    /// When true, Awake makes no Android call. Nothing in this class sets it.
    /// </summary>
    public static bool UnityEditor;
    /// <summary>
    /// Working copy of the Coin preference. Each callback rebuilds it from PlayerPrefs before
    /// writing it back and showing it.
    /// </summary>
    private int _Coin;

    private DashyCube.SoundManager soundManager;

    //游戏难关
    private GameObject Back;
    //购物
    private GameObject BackmenuButton;

    public Service()
    {
    }

    void Awake()
    {
        // GetPayCallback and GetCmCallback later set entries 0 and 6 of this array and save it
        // back under the same key.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0,10);  
        // Restores normal speed. AICollisionController.TouchDown sets the scale to 0.5.
        Time.timeScale = 1;
        if (!UnityEditor) 
        {
            // The pending-order check runs only on the two start scenes.
            if(SceneManager.GetActiveScene().name=="GameStart1"|| SceneManager.GetActiveScene().name == "GameStart2")
            {
                CallBudan(); 
            }
            CallVideoAppeared(); //查看视频按钮是否出现
            CallCommentAppeared(); //查看评论按钮是否出现
        }
        
    }

    void Start()
    {
        // Back and BackmenuButton are cached only in their own scenes, and GameExit reads them
        // only there. Canvas1 or MainCanvas must exist, or the chained Find fails.
        if (SceneManager.GetActiveScene().name == "LXZZ")
        {
            //游戏难关
            Back = GameObject.Find("Canvas1").transform.Find("Back").gameObject;
        }
        if (SceneManager.GetActiveScene().name == "FKCC")
        {
            //购物
            BackmenuButton = GameObject.Find("MainCanvas").transform.Find("BackmenuButton").gameObject;
            soundManager = FindObjectOfType<DashyCube.SoundManager>();
        }
    }

    void Update()
    {

    }

    //充值1
    public void CallPay1(int index)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        // The pay methods differ only in the number stored before SDKPay gets the index and that
        // number. For example, CallPay3 leaves order_num at 3, so a true callback adds 5000 coins.
        order_num = 1;
        jo1.Call("SDKPay", index, order_num);
    }
    //充值2
    public void CallPay2(int index)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 2;
        jo1.Call("SDKPay", index, order_num);
    }
    //充值3
    public void CallPay3(int index)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        order_num=3;
        jo1.Call("SDKPay", index, order_num);
    }
    //充值4
    public void CallPay4(int index)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 4;
        jo1.Call("SDKPay", index, order_num);
    }
    //充值5
    public void CallPay5(int index)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        order_num=5;
        jo1.Call("SDKPay", index, order_num);
    }
    //充值补单
    public void CallPay9(int index)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        // GetPayCallback has no branch for 9, so a true result for this order only refreshes the
        // coin text and resets order_num.
        order_num = 9;
        jo1.Call("SDKPay", index, order_num);
    }
    public void GetPayCallback(string str)
    {
        // bool.Parse accepts only true or false in any letter case, and throws on other text. A
        // false result leaves order_num unchanged.
        bool result = bool.Parse(str);
        if (result)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0);
            // Each tier re-reads Coin and adds its amount: 500, 1000, 5000, 10000 or 20000 for
            // orders 1 to 5. For example, a stored 1200 with order 2 becomes 2200.
            if (order_num == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);

                // Order 1 also marks record entry 0, saves the array, and hides Buy1 under the
                // shop path, which must exist under Canvas.
                GlobalValue.TheRecordNumber[0] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
            }
            else if (order_num == 2)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
               
            }
            else if (order_num == 3)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
               
            }
            else if (order_num == 4)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
               
            }
            else if (order_num == 5)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
              
            }
            // Runs for every true result. With no matching order it shows the value read above,
            // unchanged.
            gameObject.GetComponent<MNWJXXLscript>().CoinShowText.text = _Coin.ToString();
            order_num = 99;
        }
    }

    //进入主菜单界面
    public void CallInMenu()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("in_Maps_Screen");
    }
    //进入游戏界面
    public void CallInGame()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("in_Game_Screen");
    }
    //调用视频广告
    public void CallVideo(int num)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        // This number picks the reward in GetVideoCallback. Because 99 is also the idle value, a
        // true result with no pending video takes the unlock branch.
        order_num1 = num;
        jo1.Call("show_Inter_Video_Ad", order_num1);
    }
    public void GetVideoCallback(string str)
    {
        bool result = bool.Parse(str);
        if (result)
        {
            if (order_num1 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if(order_num1 == 2)
            {
                
            }
            else if (order_num1 == 99)
            {
                #region 魔法方块开锁物品2
                // Unlocks the item one past CurrentUnlock and advances the counter. CurrentUnlock
                // 3 sets UnLock4 to 1 and CurrentUnlock to 4. GetInt returns 0 when the key is
                // missing, so the first unlock is UnLock1. Global.RefreshLockState then runs on
                // this same object.
                PlayerPrefs.SetInt("UnLock" + (PlayerPrefs.GetInt("CurrentUnlock") + 1), 1);
                PlayerPrefs.SetInt("CurrentUnlock", PlayerPrefs.GetInt("CurrentUnlock") + 1);
                gameObject.GetComponent<Global>().RefreshLockState();
                
                #endregion
               
            }
            else if (order_num1 == 4)
            {
               
            }
            else if (order_num1 == 5)
            {
                // The current character's object is named by its number. Its PlayerLock is cleared
                // and the preference with that number as key is set to 0.
                GameObject.Find(PlayerPrefs.GetInt("CurrentChar").ToString()).GetComponent<PlayerLock>().isLock = false;
                PlayerPrefs.SetInt(PlayerPrefs.GetInt("CurrentChar").ToString(), 0);
            }
            else if (order_num1 == 6)
            {
               
            }
            else if (order_num1 == 7)
            {
                
            }
            else if (order_num1 == 8)
            {
               
            }
            else if (order_num1 == 9)
            {
                // Order 9 adds 50 coins through CoinManager instead of the Coin preference used
                // elsewhere here.
                DashyCube.CoinManager.Instance.AddCoins(50);
            }
            else if (order_num1 == 10)
            {
               
            }
            else if (order_num1 == 11)
            {
                // Order 11 adds 4 to NumberTime, starting from 0 when it is unset.
                PlayerPrefs.SetInt("NumberTime", PlayerPrefs.GetInt("NumberTime") + 4);
            }
            else if (order_num1 == 12)
            {
                
            }
            else if(order_num1 == 13)
            {

            }
            order_num1 = 99;
        }

    }


    //调用评论广告
    public void CallComment(int num)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        order_num2 = num;
        jo1.Call("show_Cm_Dialog", order_num2);
    }
    public void GetCmCallback(string str)
    {
        bool result = bool.Parse(str);
        if (result) 
        {
            // Result 1 adds 5000 coins. Result 2 hides Game5Lock and marks record entry 6 as
            // saved.
            if (order_num2 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if(order_num2 == 2)
            {
                gameObject.GetComponent<MNWJXXLscript>().Game5Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }
            // After a successful comment the visibility query is sent again, so
            // GetValueOfCommentCallback can update CommentAppear.
            order_num2 = 99;
            //查看该按钮是否出现
            CallCommentAppeared();
        }
    }

    //调用视频广告按钮是否出现
    public void CallVideoAppeared()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("get_Show_Video_Button");
    }
    public void GetValueOfVideoCallback(string str)
    {
        // int.Parse throws on non-numeric text. The value is stored as given.
        GlobalValue.VideoAppear = int.Parse(str);
    }


    //调用评论按钮
    public void CallCommentAppeared()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("get_Show_Cm_Button");
    }
    public void GetValueOfCommentCallback(string str)
    {
        GlobalValue.CommentAppear = int.Parse(str);
    }

    //兑换码
    public void CallCdkey()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("show_Ex_Dialog");
    }
    public void GetEx_ID(string str)
    {
        // Takes no success flag. Codes 1 to 10 add 500 times the code, so 4 adds 2000. Any other
        // number writes Coin back unchanged and still refreshes the text.
        int num = int.Parse(str);
        _Coin = PlayerPrefs.GetInt("Coin", 0);
        if (num == 1)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
        }
        else if (num == 2)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
        }
        else if (num == 3)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
        }
        else if (num == 4)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
        }
        else if (num == 5)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
        }
        else if (num == 6)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
        }
        else if (num == 7)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
        }
        else if (num == 8)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
        }
        else if (num == 9)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
        }
        else if (num == 10)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
        }
        PlayerPrefs.SetInt("Coin", _Coin);
        gameObject.GetComponent<MNWJXXLscript>().CoinShowText.text = _Coin.ToString();
    }

    //自然量量转付费量
    public void CallGetNoTest_BL()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("get_NoTest_BL");
    }
    public void GetPercentCallback(string str)
    {
        GlobalValue.GetNoTest_BL = int.Parse(str);
    }

    //查看是否需要补单
    public void CallBudan()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("check_Budan_Now");
    }
    public void GetBudanCallback(string str)
    {
        // A nonzero value becomes order_num and goes to GetPayCallback as a success, so 1 to 5
        // grant their tiers. 0 does nothing.
        int num = int.Parse(str);
        if (num != 0) 
        {
            order_num = num;
            GetPayCallback("true");
        }
       
    }

    //查看是否有引导广告
    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("get_Show_Ad_Level");
    }
    public void GetShowAdsLevel(string str)
    {
        GlobalValue.GetShowAdsLevel = int.Parse(str);
    }

    //弹出插屏广告
    public void CallShowAds()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("show_Inter_Ad");  
    }

    //创建广告是有效地避免方法--2
    public void CallCheckAgain()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("checkSendFlag_Again");
    }

    //调用吐司方法
    public void CallShowToast(string str0)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("showToast", str0);
    }



    //检测点击后退键做出的动作
    public void GameExit()
    {
        // Menu-type scenes return to GameStart1 or GameStart2 according to UITpyeAppear, and any
        // other value loads nothing. On the start scenes the Java gameExit is called instead.
        if (SceneManager.GetActiveScene().name == "GiveTheName")
        {
            // The scene's music object is destroyed before leaving. MNMainMenu and FKCC do the
            // same with their own audio objects.
            Destroy(QDGameBGM.instance.gameObject);
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
          
        }
        else if (SceneManager.GetActiveScene().name == "MNMainMenu")
        {
            // This only sends the request. The loads below use UITpyeAppear as already stored,
            // since GetUIType is what changes it.
            CallUIType();
            Destroy(GameBGM.instance.gameObject);

            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "FKCC")
        {
            // FKCC leaves only while BackmenuButton is showing.
            if (BackmenuButton.activeSelf)
            {
                Destroy(soundManager.gameObject);

                if (GlobalValue.UITpyeAppear == 1)
                {
                    SceneManager.LoadScene("GameStart1");
                }
                else if (GlobalValue.UITpyeAppear == 2)
                {
                    SceneManager.LoadScene("GameStart2");
                }
                
               
            }
        }
        //游戏难关
        else if (SceneManager.GetActiveScene().name == "LXZZ" && Back.activeSelf || SceneManager.GetActiveScene().name == "InGame")
        {
            // && binds tighter than ||, so the condition is (LXZZ and Back active) or InGame.
            // InGame leaves without checking Back.
            if (GlobalValue.UITpyeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITpyeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }

        }
        else if (SceneManager.GetActiveScene().name == "GameStart1" || SceneManager.GetActiveScene().name == "GameStart2")
        {
            AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
            jo1.Call("gameExit");
        }
    }

    //调用更多游戏方法
    public void OpenMoreGame()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("JD_MoreGame");
    }
    //判断那个UI进入到游戏里
    public void CallUIType()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("get_UI_Type");
    }
    public void GetUIType(string str)
    {
        GlobalValue.UITpyeAppear = int.Parse(str);
    }

    //调用信息界面
    public void OpenInfo()
    {
        // Transform.Find also finds inactive children, so a hidden Information panel is found and
        // shown.
        GameObject gameInfo = GameObject.Find("Canvas").transform.Find("Information").gameObject;
        if (gameInfo != null)
        {
            gameInfo.SetActive(true);
        }
    }

}
