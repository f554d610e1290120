/*
 * Exercises the Service bridge, the background music and the sample scenes through Host. Each test
 * loads a scene and drives it with the program's text commands ("click", "load", "run", "stick",
 * "mouse"). It then checks the requests recorded in AndroidJavaObject.Calls, the saved
 * PlayerPrefs, the GlobalValue statics and the on-screen texts. Answers from the platform side are
 * simulated by calling the loaded Service's callbacks, such as GetPayCallback, directly.
 * GlobalValue fields outlive a scene load, so several tests set them before loading and put them
 * back at the end.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

public class ServiceSoundSamplesTests
{
    /// <summary>
    /// Requests made through AndroidJavaObject, in order; a test reads the last entry to see what a
    /// click just sent.
    /// </summary>
    static System.Collections.Generic.List<string> Calls => AndroidJavaObject.Calls;
    /// <summary>
    /// Name of the active scene, used after back presses to see where control went.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Saved coin count; PlayerPrefs.GetInt gives 0 when the key was never set.
    /// </summary>
    static int Coin => PlayerPrefs.GetInt("Coin");

    /// <summary>Loads the scene; its Service.</summary>
    static Service Load(string scene)
    {
        Host.Load(scene);
        // Host.Load resets the engine before loading, so the Service found here belongs to the
        // fresh scene, not to one left from an earlier test.
        return Object.FindObjectOfType<Service>();
    }

    [Fact]
    public void Pay()
    {
        var service = Load("GameStart1");
        var buy1 = Find("Buy1");
        int[] coins = { 500, 1000, 5000, 10000, 20000 };
        int total = 0;
        for (int n = 1; n <= 5; n++)
        {
            // The extra click argument comes first in the recorded call and the pack number
            // second, so n = 3 sends "SDKPay(13, 3)".
            Host.Do($"click Service CallPay{n} {n + 10}");
            Assert.Equal($"SDKPay({n + 10}, {n})", Calls.Last());
            // A refused payment leaves the coins as they were; Buy1 is still shown only before the
            // first successful purchase.
            service.GetPayCallback("false");
            Assert.Equal(total, Coin);
            Assert.Equal(n == 1, buy1.activeSelf);
            service.GetPayCallback("true");
            // Pack n adds coins[n - 1], so after all five the total is 36500, and the Coins text
            // must show the saved value.
            total += coins[n - 1];
            Assert.Equal(total, Coin);
            Assert.Equal(total.ToString(), Text("Coins"));
            Assert.False(buy1.activeSelf);
        }
        // After the purchases, record slot 0 reads 1 both in memory and under TheRecordNumber_0.
        Assert.Equal(1, GlobalValue.TheRecordNumber[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("TheRecordNumber_0"));
        Host.Do("click Service CallPay9 7");
        Assert.Equal("SDKPay(7, 9)", Calls.Last());
        // A Budan answer of "0" adds nothing, while "4" adds 10000.
        service.GetBudanCallback("0");
        Assert.Equal(total, Coin);
        service.GetBudanCallback("4");
        Assert.Equal(total + 10000, Coin);
    }

    [Fact]
    public void AnswersWithoutCoinsKeepTheSavedCoins()
    {
        var service = Load("GameStart1");
        PlayerPrefs.SetInt("Coin", 3000);
        Host.Do("click Service CallPay9 7");
        // Pack 9 answered "true" and unknown code 11 both leave the 3000 saved coins and the shown
        // text unchanged.
        service.GetPayCallback("true");
        Assert.Equal(("3000", 3000), (Text("Coins"), Coin));
        service.GetEx_ID("11");
        Assert.Equal(("3000", 3000), (Text("Coins"), Coin));
    }

    [Fact]
    public void VideoRewards()
    {
        var service = Load("MNMainMenu");
        // The Service is looked up again on each reward because the one found at the start belongs
        // to MNMainMenu and is gone after "load FKCC".
        void Reward(int n, string on = "\"Main Camera\"")
        {
            Host.Do($"click {on} CallVideo {n}");
            Assert.Equal($"show_Inter_Video_Ad({n})", Calls.Last());
            Object.FindObjectOfType<Service>().GetVideoCallback("true");
        }
        // RightButtonPlus moves to a locked character; reward 99 unlocks it, stores 1 under
        // UnLock1 and CurrentUnlock, destroys the lock image and empties the requirement text.
        Host.Do("click \"Main Camera\" RightButtonPlus");
        Assert.True(Find("lockImage").activeSelf);
        Reward(99);
        Assert.Equal(1, PlayerPrefs.GetInt("UnLock1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentUnlock"));
        Assert.Null(Find("lockImage"));
        Assert.Equal("", Text("CurrentRequire"));

        // Video 1 pays nothing on "false" and 500 coins on "true".
        Host.Do("click \"Main Camera\" CallVideo 1");
        service.GetVideoCallback("false");
        Assert.Equal(0, Coin);
        service.GetVideoCallback("true");
        Assert.Equal(500, Coin);

        var playerLock = Find("2").GetComponent<PlayerLock>();
        PlayerPrefs.SetInt("2", 1);
        // Reward 5 clears the lock on character "2" both in its PlayerLock and in PlayerPrefs.
        Reward(5);
        Assert.False(playerLock.isLock);
        Assert.Equal(0, PlayerPrefs.GetInt("2"));

        Host.Do("load FKCC");
        // In FKCC the requests go through the Service object; reward 9 gives 50 coins to the
        // DashyCube coin manager, and reward 11 stores 4 under NumberTime.
        Reward(9, "Service");
        Assert.Equal(50, DashyCube.CoinManager.Instance.Coins);
        Reward(11, "Service");
        Assert.Equal(4, PlayerPrefs.GetInt("NumberTime"));
    }

    [Fact]
    public void ReviewsAndRedeemCodes()
    {
        var service = Load("GameStart1");
        Host.Do("click Service CallComment 1");
        Assert.Equal("show_Cm_Dialog(1)", Calls.Last());
        // A refused comment pays nothing; an accepted one pays 5000 and then asks again whether
        // the comment button should show.
        service.GetCmCallback("false");
        Assert.Equal(0, Coin);
        service.GetCmCallback("true");
        Assert.Equal(5000, Coin);
        Assert.Equal("get_Show_Cm_Button()", Calls.Last());
        Host.Do("click Service CallComment 2");
        service.GetCmCallback("true");
        // Comment 2 unlocks Game5Lock by destroying it and sets record slot 6.
        Assert.Null(Find("Game5Lock"));
        Assert.Equal(1, GlobalValue.TheRecordNumber[6]);
        Assert.Equal(1, PlayerPrefs.GetInt("TheRecordNumber_6"));
        Assert.Equal("get_Show_Cm_Button()", Calls.Last());

        Host.Do("click Service CallCdkey");
        Assert.Equal("show_Ex_Dialog()", Calls.Last());
        for (int n = 1; n <= 10; n++)
        {
            int before = Coin;
            service.GetEx_ID(n.ToString());
            // Code n adds 500 × n, so code 4 adds 2000 and codes 1 to 10 add 27500 in all.
            Assert.Equal(before + 500 * n, Coin);
            Assert.Equal(Coin.ToString(), Text("Coins"));
        }
    }

    [Fact]
    public void ValuesFromAndroid()
    {
        var service = Load("GameStart2");
        // GameStart2 sends these three queries at load, in this order.
        Assert.Equal(new[] { "check_Budan_Now()", "get_Show_Video_Button()", "get_Show_Cm_Button()" }, Calls);
        service.GetValueOfVideoCallback("1");
        service.GetValueOfCommentCallback("1");
        service.GetPercentCallback("30");
        service.GetShowAdsLevel("3");
        service.GetUIType("2");
        // Each answer string is parsed into its GlobalValue field.
        Assert.Equal((1, 1, 30, 3, 2), (GlobalValue.VideoAppear, GlobalValue.CommentAppear,
            GlobalValue.GetNoTest_BL, GlobalValue.GetShowAdsLevel, GlobalValue.UITpyeAppear));
        // GlobalValue is static, so these are put back to keep the values set here from carrying
        // into later tests.
        GlobalValue.VideoAppear = GlobalValue.CommentAppear = 0;
        GlobalValue.UITpyeAppear = 1;

        PlayerPrefs.SetInt("TheRecordNumber_6", 1);
        Calls.Clear();
        Host.Do("load MNMainMenu");
        // MNMainMenu sends only two queries at load, without check_Budan_Now().
        Assert.Equal(new[] { "get_Show_Video_Button()", "get_Show_Cm_Button()" }, Calls);
        // The record array is read from PlayerPrefs at load, so only slot 6, saved above, is 1.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 1, 0, 0, 0 }, GlobalValue.TheRecordNumber);
    }

    [Fact]
    public void BackKey()
    {
        // UITpyeAppear chooses where a back press leads: 2 to GameStart2, 1 to GameStart1.
        GlobalValue.UITpyeAppear = 2;
        Host.Load("MNMainMenu");
        var music = GameBGM.instance.gameObject;
        Host.Do("click \"Main Camera\" GameExit");
        Assert.Contains("get_UI_Type()", Calls);
        // GameExit destroys the menu music; a destroyed object compares as false.
        Assert.False(music);
        Assert.Equal("GameStart2", Scene);

        GlobalValue.UITpyeAppear = 1;
        Host.Load("GiveTheName");
        var qdMusic = QDGameBGM.instance.gameObject;
        Host.Do("click \"Main Camera\" GameExit");
        Assert.False(qdMusic);
        Assert.Equal("GameStart1", Scene);

        // Each leaves only by its back button; FKCC drops its sound manager (kept across loads here).
        foreach (var (scene, button) in new[] { ("FKCC", "BackmenuButton"), ("LXZZ", "Back") })
        {
            Host.Do("load " + scene);
            var sound = Object.FindObjectOfType<DashyCube.SoundManager>();
            // Keeping the sound manager across loads shows that the exit itself destroys it, not
            // the scene change.
            Object.DontDestroyOnLoad(sound);
            var back = Find(button);
            // With its back button inactive, GameExit leaves the scene as it is.
            back.SetActive(false);
            Host.Do("click Service GameExit");
            Assert.Equal(scene, Scene);
            back.SetActive(true);
            Host.Do("click Service GameExit");
            Assert.False(sound);
            Assert.Equal("GameStart1", Scene);
        }

        GlobalValue.UITpyeAppear = 2;
        Host.Do("load InGame", "click Service GameExit");
        Assert.Equal("GameStart2", Scene);
        GlobalValue.UITpyeAppear = 1;

        // In GameStart2 with UITpyeAppear 1, GameExit sends gameExit() and stays in the scene.
        Host.Do("click Service GameExit");
        Assert.Equal(("gameExit()", "GameStart2"), (Calls.Last(), Scene));
    }

    [Fact]
    public void OtherAsks()
    {
        Load("GameStart1");
        foreach (var (method, call) in new[] { ("CallInMenu", "in_Maps_Screen()"), ("CallInGame", "in_Game_Screen()"),
            ("CallCheckAgain", "checkSendFlag_Again()"), ("CallShowToast hi", "showToast(hi)"), ("OpenMoreGame", "JD_MoreGame()"),
            ("CallShowAdsLevel", "get_Show_Ad_Level()"), ("CallGetNoTest_BL", "get_NoTest_BL()") })
        {
            // Each Service method sends one request; CallShowToast passes its argument into the
            // request text.
            Host.Do("click Service " + method);
            Assert.Equal(call, Calls.Last());
        }
        Assert.Null(Find("Information"));
        // OpenInfo creates the Information object, which does not exist before the click.
        Host.Do("click Service OpenInfo");
        Assert.NotNull(Find("Information"));
    }

    [Fact]
    public void Sound()
    {
        // With AllSoundPlay true the menu starts with the soundOff sprite and the music at volume
        // 0; each OnBtn flips the flag, the sprite and the volume together.
        GlobalValue.AllSoundPlay = true;
        Host.Load("MNMainMenu");
        var button = Object.FindObjectOfType<SoundBtnConsole>();
        var music = GameBGM.instance.GetComponent<AudioSource>();
        Assert.Equal((button.soundOff, 0f), (button.GetComponent<Image>().sprite, music.volume));
        Host.Do($"click {button.name} OnBtn");
        Assert.Equal((false, button.soundOn, 1f), (GlobalValue.AllSoundPlay, button.GetComponent<Image>().sprite, music.volume));
        Host.Do($"click {button.name} OnBtn");
        Assert.Equal((true, button.soundOff, 0f), (GlobalValue.AllSoundPlay, button.GetComponent<Image>().sprite, music.volume));

        var bgm = GameBGM.instance;
        Host.Do("load GameStart1", "load MNMainMenu");
        // Reloading the menu keeps the one GameBGM, the same instance, and QDGameBGM behaves the
        // same way.
        Assert.Equal(new[] { bgm }, Object.FindObjectsOfType<GameBGM>());
        Host.Do("load GiveTheName");
        var qd = QDGameBGM.instance;
        Host.Do("load Tutorial", "load GiveTheName");
        Assert.Equal(new[] { qd }, Object.FindObjectsOfType<QDGameBGM>());

        Host.Do("load Samples");
        var manager = Object.FindObjectOfType<SoundManager>();
        // The Samples SoundManager loops bg from the start; SoundOnAndOff switches its volume
        // between 0 and 1.
        Assert.Equal((manager.bg, true, true), (manager.audioSource.clip, manager.audioSource.loop, manager.audioSource.isPlaying));
        Host.Do("click SoundButton SoundOnAndOff");
        Assert.Equal(0, manager.audioSource.volume);
        Host.Do("click SoundButton SoundOnAndOff");
        Assert.Equal(1, manager.audioSource.volume);
        // Put back so the flag set at the start does not carry into other tests.
        GlobalValue.AllSoundPlay = false;
    }

    static Transform T(string name) => Find(name).transform;

    [Fact]
    public void DOTweenSamples()
    {
        Host.Load("Samples");
        // CubeA alternates between (-2, 2, 0) and the origin at the whole seconds checked, and
        // after 10 s Target rests at the origin, turned back to 0°.
        Host.Do("run 1");
        Near(new Vector3(-2, 2, 0), T("CubeA").position);
        Near(new Vector3(1, 2, 0), T("CubeB").position);
        Near(new Vector3(2, 2, 0), T("Target").position);
        Assert.Equal(135, T("Target").eulerAngles.y, 1);
        Host.Do("run 1");
        Near(Vector3.zero, T("CubeA").position);
        Near(new Vector3(3, 0, 0), T("CubeB").position);
        Near(new Vector3(4, 2, 0), T("Target").position);
        // Target's y scale is 0.2 at 2 s and back to 1 at 3 s.
        Assert.Equal(0.2f, T("Target").localScale.y, 2);
        Host.Do("run 1");
        Near(new Vector3(-2, 2, 0), T("CubeA").position);
        Near(new Vector3(2, 2, 0), T("Target").position);
        Assert.Equal(1, T("Target").localScale.y, 2);
        Host.Do("run 7");
        Near(Vector3.zero, T("Target").position);
        Assert.Equal(0, T("Target").eulerAngles.y, 1);
    }

    [Fact]
    public void AraSamples()
    {
        Host.Load("Samples");
        // The front-left visual is moved away so the test can see it being put back on its wheel
        // collider.
        T("FrontLeftVisual").localPosition = new Vector3(0, 5, 0);
        Host.Do("stick 1 0.5", "run 0.1");
        var wheels = Object.FindObjectsOfType<WheelCollider>();
        // Stick (1, 0.5) gives the two steered wheels 30° and the two driven wheels 200 torque;
        // the order here follows FindObjectsOfType.
        Assert.Equal(new[] { 30f, 30, 0, 0 }, wheels.Select(w => w.steerAngle));
        Assert.Equal(new[] { 0f, 0, 200, 200 }, wheels.Select(w => w.motorTorque));
        Near(T("FrontLeft").position, T("FrontLeftVisual").position);
        Assert.Equal(30, T("FrontLeftVisual").eulerAngles.y, 1);

        var dragger = T("Dragger");
        Quaternion turned = dragger.rotation;
        Host.Do("run 1");
        // Dragger turns 90° in one second.
        Assert.Equal(90, Quaternion.Angle(turned, dragger.rotation), 1);
        // Pressing at one screen point and dragging to another moves the dragger to (5.5, 3.5, 0).
        Host.Do("mouse 565 975", "click Dragger OnMouseDown", "mouse 600 1000", "click Dragger OnMouseDrag");
        Near(new Vector3(5.5f, 3.5f, 0), dragger.position);
    }

    [Fact]
    public void Effects()
    {
        Host.Load("Samples");
        var wobble = T("WobblePath");
        wobble.SetParent(new GameObject("Turned").transform);
        // Rotating the parent 90° about z shows that the wobble is applied in local space: local y
        // is sin(10 t).
        wobble.parent.Rotate(new Vector3(0, 0, 90));
        Host.Do("run 0.5");
        Near(new Vector3(0, Mathf.Sin(Time.time * 10), 0), wobble.localPosition);
        var normalize = Object.FindObjectOfType<NormalizeVisualizer>();
        // The visualizer's normalized vector and its own forward are both (0.6, 0, 0.8).
        Near(new Vector3(0.6f, 0, 0.8f), normalize.NormalizedVector);
        Near(new Vector3(0.6f, 0, 0.8f), normalize.transform.forward);

        var particles = Object.FindObjectOfType<ParticleSystem>();
        var move = particles.GetComponent<CFX_Demo_Translate>();
        Host.Do("run 1.9");
        // The effect and its translate component stop together between 1.9 s and 2.1 s.
        Assert.True(particles.isPlaying && move.enabled);
        Host.Do("run 0.2");
        Assert.False(particles.isPlaying || move.enabled);
        particles.Play();
        Host.Do("run 3");
        Assert.True(particles.isPlaying);
        var stop = particles.GetComponent<CFX_AutoStopLoopedEffect>();
        stop.enabled = false;
        // Toggling the auto-stop component off and on runs its enable hook again, and the looped
        // effect is stopped 2.6 s later.
        stop.enabled = true;
        Host.Do("run 2.6");
        Assert.False(particles.isPlaying);

        var button = T("Button");
        float low = 1, high = 0;
        for (int frame = 0; frame < 96; frame++)
        {
            Engine.Frame();
            low = Mathf.Min(low, button.localScale.x);
            high = Mathf.Max(high, button.localScale.x);
        }
        // Over 96 frames the button's x scale pulses between 0.55 and 0.57 to 0.61.
        Assert.Equal(0.55f, low, 2);
        Assert.InRange(high, 0.57f, 0.61f);

        var text = Find("Title").GetComponent<TextSpacing>();
        var vh = new VertexHelper();
        for (int n = 0; n < 3; n++)
            vh.AddUIVertexQuad(Enumerable.Range(0, 4).Select(v => new UIVertex { position = new Vector3(n * 10 + v, v, 0) }).ToArray());
        text.ModifyMesh(vh);
        var vertex = new UIVertex();
        for (int v = 0; v < 12; v++)
        {
            vh.PopulateUIVertex(ref vertex, v);
            // Each quad is shifted right by its index times _textSpacing, so vertex 9 (quad 2,
            // corner 1) ends at x = 21 + 2 × spacing, y = 1.
            Near(new Vector3(v / 4 * 10 + v % 4 + v / 4 * text._textSpacing, v % 4, 0), vertex.position);
        }
        var title = text.GetComponent<Text>();
        // Text counts as Text and as Graphic, but not as Image.
        Assert.Equal((true, true, false), (title.IsSameOrSubclassOf<Text>(), title.IsSameOrSubclassOf<Graphic>(), title.IsSameOrSubclassOf<Image>()));
    }
}
