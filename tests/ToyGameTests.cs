/*
 * Tests the toy game in MNMainMenu and SampleScene by loading a scene through Host, sending it
 * command strings and then reading back UI texts, PlayerPrefs and the Global component on the main
 * camera. The commands are clicks on camera handlers, touches between named colliders, stick input
 * and simulated time. PlayerPrefs outlive scene loads within a test, so a test can set kills or
 * unlock flags in the menu and see them take effect later. GlobalValue.VideoAppear is static and
 * is set just before a round ends, then reset to 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

/// <summary>The toy game in the example's scenes MNMainMenu and SampleScene.</summary>
public class ToyGameTests
{
    /// <summary>
    /// Read again on each access, so after a scene load it refers to the new scene's main camera
    /// rather than a stale one.
    /// </summary>
    static Global Global => Camera.main.GetComponent<Global>();
    /// <summary>
    /// A running total over all recorded Android calls, so one interstitial per finished round
    /// shows as 1 after the first round and 2 after the second.
    /// </summary>
    static int Ads => AndroidJavaObject.Calls.Count(c => c == "show_Inter_Ad()");

    /// <summary>Starts a round from the menu, so the player's name tag reads the menu's name.</summary>
    static void Round(string name = null)
    {
        // With a null name the menu keeps the stored name, which by default is "迷你" as PlayerName
        // shows.
        Host.Load("MNMainMenu");
        if (name != null) Host.Do("click \"Main Camera\" GetInput " + name);
        Host.Do("click \"Main Camera\" startgame");
    }

    [Fact]
    public void PlayerName()
    {
        Host.Load("MNMainMenu");
        Assert.Equal("迷你", Text("currentName"));
        Assert.Equal("迷你", Text("playerName"));
        Host.Do("click \"Main Camera\" GetInput 小明");
        Assert.Equal("小明", PlayerPrefs.GetString("MNName"));
        // An empty input resets the stored name to the default instead of saving a blank one.
        Host.Do("click \"Main Camera\" GetInput \"\"");
        Assert.Equal("迷你", PlayerPrefs.GetString("MNName"));
        // The random pick is written both to PlayerPrefs and to the menu label.
        Host.Do("click \"Main Camera\" GetPlayerName");
        Assert.Contains(PlayerPrefs.GetString("MNName"), RandomName.instance.nameLists);
        Assert.Equal(PlayerPrefs.GetString("MNName"), Text("playerName"));
    }

    [Fact]
    public void CharacterChoiceAndUnlock()
    {
        Host.Load("MNMainMenu");
        // CurrentChar counts from 1 while the sprite array counts from 0: one step right from the
        // start gives CurrentChar 2 and OurCharacterSprites[1].
        Host.Do("click \"Main Camera\" RightButtonPlus");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChar"));
        foreach (Transform model in Find("PLayerMainMenu").transform)
            Assert.Same(Global.OurCharacterSprites[1], model.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.True(Find("2").GetComponent<MeshRenderer>().enabled);
        Assert.False(Find("1").GetComponent<MeshRenderer>().enabled);
        Assert.True(Global.lockImage.activeSelf);
        // Kill progress reads "kills/ required": character 2 needs 5 kills and none are recorded
        // yet.
        Assert.Equal("0/ 5", Text("CurrentNum"));
        Assert.Equal("累计击杀5个敌人解锁", Text("CurrentRequire"));

        PlayerPrefs.SetInt("MyKilled", 5);
        // Stepping away and back revisits character 2, so the unlock check runs again with 5
        // kills.
        Host.Do("click \"Main Camera\" LeftButtonMinus", "click \"Main Camera\" RightButtonPlus");
        Assert.False(Global.lockImage.activeSelf);
        Assert.True(Global.newImage.activeSelf);
        Assert.Equal("5/ 5", Text("CurrentNum"));
        // The unlock is recorded twice, once as the per-character flag UnLock1 (sprite index 1)
        // and once as CurrentUnlock.
        Assert.Equal(1, PlayerPrefs.GetInt("UnLock1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentUnlock"));
    }

    [Fact]
    public void MenuRules_WrapAtBothEndsAndUnlockOnlyOnce()
    {
        Host.Load("MNMainMenu");
        // Left from character 1 wraps to 4, whose sprite index is 3.
        Host.Do("click \"Main Camera\" LeftButtonMinus");
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentChar"));
        Assert.Same(Global.OurCharacterSprites[3], Find("1").transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Host.Do("click \"Main Camera\" RightButtonPlus");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        // Character 1 has no kill requirement, so the progress text is empty.
        Assert.Equal("", Text("CurrentNum"));

        // Character 2 unlocks on its visit; character 3 after it; going back to 2 neither shows
        // the new image again nor records 2 as the latest unlock.
        PlayerPrefs.SetInt("MyKilled", 10);
        // Two steps right from 1 visit characters 2 and 3. With 10 kills both unlock, and
        // CurrentUnlock ends at 2, the index of character 3.
        Host.Do("click \"Main Camera\" RightButtonPlus", "click \"Main Camera\" RightButtonPlus");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentUnlock"));
        Host.Do("click \"Main Camera\" LeftButtonMinus");
        Assert.False(Global.newImage.activeSelf);
        Assert.False(Global.lockImage.activeSelf);
        Assert.Equal("", Text("CurrentRequire"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentUnlock"));
    }

    [Fact]
    public void StartRound()
    {
        Host.Load("MNMainMenu");
        // Character 2 is still locked, so startgame raises a toast and the menu stays active.
        Host.Do("click \"Main Camera\" RightButtonPlus", "click \"Main Camera\" startgame", "run 0.1");
        Assert.Equal("showToast(该玩具未解锁)", AndroidJavaObject.Calls.Last());
        Assert.Equal("MNMainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // Setting the flag directly unlocks character 2 without a menu visit.
        PlayerPrefs.SetInt("UnLock1", 1);
        Host.Do("click \"Main Camera\" startgame");
        Assert.Equal("SampleScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // TapToContinueF returns to the menu, and character 1 needs no unlock, so startgame loads
        // SampleScene again.
        Host.Do("click \"Main Camera\" TapToContinueF", "click \"Main Camera\" LeftButtonMinus", "click \"Main Camera\" startgame");
        Assert.Equal("SampleScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RoundClockAndResult()
    {
        // With VideoAppear at 0 the GetVideo panel stays hidden when the round ends.
        GlobalValue.VideoAppear = 0;
        Round();
        Assert.Equal("第 1 关", Text("CurrentLevel"));
        Host.Do("run 15");
        // The clock counts down from 1 : 30, so 15 seconds in it reads 1 : 15.
        Assert.Equal("1 : 15", Text("timerText"));
        // Each rank line holds a name and a toy count: the first opponent's 4 toys beat the
        // player's 3.
        Assert.Equal("1 - " + Text("AiName1") + " (4)", Text("first"));
        Assert.Equal("2 - 迷你 (3)", Text("second"));
        Assert.EndsWith(" (0)", Text("Fifth"));
        // 15 + 76 = 91 seconds passes the 90-second clock while the player is second, so the round
        // is lost, the level stays 1 and one ad shows.
        Host.Do("run 76");
        Assert.True(Global.YouLose.activeSelf);
        Assert.False(Global.YouWon.activeSelf);
        Assert.True(Global.TapToContinue.activeSelf);
        Assert.False(Global.GetVideo.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 1));
        Assert.Equal(1, Ads);

        // The player leads once the first opponent has dropped two of its four toys.
        Host.Do("click \"Main Camera\" TapToContinueF", "click \"Main Camera\" startgame");
        GlobalValue.VideoAppear = 1;
        // VideoAppear is 1 only for this round's end, and 91 seconds runs the new round's whole
        // clock.
        Host.Do("touch Ring1 PlayerRing stay", "touch Ring1 PlayerRing stay", "run 91");
        GlobalValue.VideoAppear = 0;
        Assert.True(Global.YouWon.activeSelf);
        Assert.True(Global.GetVideo.activeSelf);
        // A win advances CurrentLevel to 2 and shows the second ad.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(2, Ads);
        Host.Do("click \"Main Camera\" TapToContinueF");
        Assert.Equal("MNMainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RoundRules_RankWithNullEntryAndWinByKnockOut()
    {
        Host.Load("SampleScene");
        var players = Global.OurPlayers.ToList();
        // A null gap at index 2 checks that RankRefresh copes with missing players. The refresh
        // leaves the null at index 0, and the five ranks still count 4 down to 0.
        players.Insert(2, null);
        Global.OurPlayers = players.ToArray();
        Global.RankRefresh();
        Assert.Null(Global.OurPlayers[0]);
        string[] ranks = { Text("first"), Text("second"), Text("third"), Text("fourth"), Text("Fifth") };
        // Only the text from the last '(' is compared, so any opponent name can come before it.
        Assert.Equal(new[] { "(4)", "(3)", "(2)", "(1)", "(0)" }, ranks.Select(r => r.Substring(r.LastIndexOf('('))));

        // Knocking every opponent out wins the round.
        for (int ring = 9; ring > 0; ring--)
            for (int n = 0; n < 5; n++) Host.Do("touch Ring" + ring + " PlayerRing stay");
        // Five touches per ring are enough to drop each ring's four toys and then knock it out, so
        // all 9 opponents fall and the round is won.
        Assert.True(Global.YouWon.activeSelf);
        // gameStart is cleared on the win, which is why the later clock run leaves the result
        // unchanged.
        Assert.False(Global.gameStart);
        Assert.Equal("总击败数 : 9", Text("allKilled"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, Ads);
        // The clock's end does not judge the won round again.
        Host.Do("run 91");
        Assert.False(Global.YouLose.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void ToyRings()
    {
        Host.Load("SampleScene");
        Host.Do("run 0.5");
        // Nine rings are counted once the scene has run for half a second.
        Assert.Equal(9, Global.NumberOfPlayers);
        Transform ring1 = Find("Ring1").transform;
        // A full ring keeps its toys on a circle of radius 4, with slot 1 at (0, 0, 4).
        Near(new Vector3(0, 0, 4), ring1.GetChild(1).localPosition);
        Assert.Single(ring1.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<SpriteRenderer>().sprite).Distinct());

        // A loose toy joins Ring2. The ring's collider grows from 4 to 4.05, the toy's own
        // collider turns off and goes kinematic, and the owner scales by 1.02.
        Host.Do("touch Ring2 Toy1 stay", "run 0.3");
        var toy = Find("Toy1");
        Assert.Same(Find("Ring2").transform, toy.transform.parent);
        Assert.Equal(4.05f, Find("Ring2").GetComponent<SphereCollider>().radius, 4);
        Assert.False(toy.GetComponent<SphereCollider>().enabled);
        Assert.True(toy.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1.02f, Find("Ai2").transform.localScale.x, 4);

        // The ring's last child is the toy that a hit drops.
        var last = ring1.GetChild(3).gameObject;
        Host.Do("touch Ring1 PlayerRing stay", "run 0.3");
        Assert.Null(last.transform.parent);
        Assert.NotEqual(Vector3.zero, last.GetComponent<Rigidbody>().velocity);
        Assert.Equal(3, ring1.childCount);
        // Dropping a toy divides the owner's scale by 1.02.
        Assert.Equal(1 / 1.02f, Find("Ai1").transform.localScale.x, 4);
        // After half a second the dropped toy stops and its collider turns back on, so it can be
        // picked up again.
        Host.Do("run 0.5");
        Assert.Equal(Vector3.zero, last.GetComponent<Rigidbody>().velocity);
        Assert.True(last.GetComponent<SphereCollider>().enabled);

        // Leaving contact snaps the toys to the slots of the smaller ring; the ring spins 1 degree a frame.
        ring1.GetChild(0).localPosition = Vector3.zero;
        // With three toys left, the radius is 4 - 0.05 = 3.95, so slot 0 snaps to (3.95, 0, 0).
        Host.Do("touch Ring1 PlayerRing exit");
        Near(new Vector3(3.95f, 0, 0), ring1.GetChild(0).localPosition);
        Quaternion before = ring1.rotation;
        Host.Do("run 1");
        // One second of run is sixty frames at one degree each, allowing 1 degree of tolerance.
        Assert.Equal(60, Quaternion.Angle(before, ring1.rotation), 1);

        // The empty ring 4 falls to the player's ring, ring 3 (emptied) to ring 1's.
        Host.Do("touch Ring4 PlayerRing stay");
        // A knockout destroys the opponent, shows its name as KilledName, spawns particles and
        // adds to MyKilled only because the player's ring did it.
        Assert.Null(Find("Ai4"));
        Assert.Equal(Text("AiName4"), Text("KilledName"));
        Assert.NotEmpty(Object.FindObjectsOfType<ParticleSystem>());
        Assert.Equal(1, PlayerPrefs.GetInt("MyKilled"));
        Assert.Equal("击败数 : 1", Text("myKilled"));
        // Ring1 empties and then knocks out Ring3, which lowers NumberOfPlayers from 9 to 7 and
        // raises allKilled but not MyKilled.
        Host.Do("touch Ring3 Ring1 stay", "touch Ring3 Ring1 stay");
        Assert.Null(Find("Ai3"));
        Assert.Equal(Text("AiName3"), Text("KilledName"));
        Assert.Equal(7, Global.NumberOfPlayers);
        Assert.Equal("总击败数 : 2", Text("allKilled"));
        Assert.Equal(1, PlayerPrefs.GetInt("MyKilled"));
        Assert.False(Global.YouWon.activeSelf);
    }

    [Fact]
    public void PlayerSteeringAndGrowth()
    {
        Host.Load("MNMainMenu");
        PlayerPrefs.SetInt("UnLock1", 1);
        Host.Do("click \"Main Camera\" RightButtonPlus", "click \"Main Camera\" startgame");
        var player = Find("Player").transform;
        // One second of stick input to the right leaves the player at (-19, 0, 0) and the camera
        // at (5, 0, 0).
        Host.Do("stick 1 0", "run 1");
        Near(new Vector3(-19, 0, 0), player.position);
        Near(new Vector3(5, 0, 0), Camera.main.transform.position);
        // Clearing gameStart freezes steering, so the position stays put.
        Global.gameStart = false;
        Host.Do("run 1");
        Near(new Vector3(-19, 0, 0), player.position);
        Global.gameStart = true;

        // The player's ring picks up a loose toy, in the chosen character's sprite, and drops its
        // last toy on another ring.
        Transform ring = Find("PlayerRing").transform;
        // The stick is zeroed first so that the player stands still while the toy is picked up.
        Host.Do("stick 0 0", "touch PlayerRing Toy1 stay", "run 0.3");
        Assert.Equal(4, ring.childCount);
        Near(new Vector3(0, 0, 4.05f), ring.GetChild(1).localPosition);
        Assert.All(ring.Cast<Transform>(), t => Assert.Same(Global.OurCharacterSprites[1], t.GetChild(0).GetComponent<SpriteRenderer>().sprite));
        Assert.Equal(1.02f, player.localScale.x, 4);
        // The camera zooms out by 1.019 per gained toy, starting from a size of 5.
        Assert.Equal(5 * 1.019f, Camera.main.orthographicSize, 4);
        Host.Do("touch PlayerRing Ring1 stay", "run 0.3");
        Assert.Null(Find("Toy1").transform.parent);
        Assert.Equal(3, ring.childCount);
        Assert.Equal(4f, ring.GetComponent<SphereCollider>().radius, 4);
        Assert.Equal(1f, player.localScale.x, 4);
        // CameraSize, the camera's target size, is checked rather than orthographicSize, and it
        // drops back to 5 once the toy is lost.
        Assert.Equal(5f, Camera.main.GetComponent<CameraFollow>().CameraSize, 4);
    }

    [Fact]
    public void NameTags()
    {
        Round("小明");
        Assert.Equal("小明", Text("OurPlayerName"));
        Assert.Equal("小明", Find("PlayerHead").GetComponent<NamePosition>().name);
        // Opponent names come from the lines of the OurListOfNames text resource.
        Assert.Contains(Text("AiName2"), ((TextAsset)Resources.Load("OurListOfNames")).text.Split('\n'));
        Assert.Equal(Text("AiName2"), Find("Head2").GetComponent<NamePosition>().name);

        Host.Do("stick 1 0", "run 1");
        var camera = Camera.main;
        // The name label follows its head's screen position, 30 pixels above it.
        Near(camera.WorldToScreenPoint(Find("PlayerHead").transform.position) + new Vector3(0, 30, 0), Find("OurPlayerName").transform.position);
        Host.Do("touch Ring4 PlayerRing stay");
        // A knocked-out opponent's label is parked at the screen point of (10000, 0, 0).
        Near(camera.WorldToScreenPoint(new Vector3(10000, 0, 0)), Find("AiName4").transform.position);
    }
}
