using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

/// <summary>The ball game in the example's scene Field.</summary>
public class BallGameTests
{
    const string P = "\"Player(Clone)\"", B = "\"Ball(Clone)\"";
    static GameManager Game => Find("GameManager").GetComponent<GameManager>();
    static GameObject Player => Find("Player(Clone)");
    static GameObject Ball => Find("Ball(Clone)");
    static bool Kinematic(GameObject go) => go.GetComponent<Rigidbody>().isKinematic;

    /// <summary>Loads Field and presses the start button; both teams are out 0.1 s later.</summary>
    static void Kickoff()
    {
        Host.Load("Field");
        Host.Do("click Canvas StartGame", "run 0.1");
    }

    [Fact]
    public void KickOff()
    {
        Host.Load("Field");
        Host.Do("click Canvas StartGame");
        Near(new Vector3(-10, 1.55f, 0), Player.transform.position);
        Near(Vector3.right, Player.transform.forward);
        Near(new Vector3(0, 0.2f, 0), Ball.transform.position);
        var follow = Camera.main.GetComponent<CameraController>();
        Assert.True(follow.enabled);
        Assert.Same(Player.transform, follow.target);
        Assert.Empty(Game.teamA);

        Host.Do("run 0.05");
        foreach (var (team, points, group) in new[] { (Game.teamA, Game.teamASpawnPos, Game.TeamAgroup), (Game.teamB, Game.teamBSpawnPos, Game.TeamBgroup) })
        {
            Assert.Equal(points.Select(p => p.position), team.Select(m => m.transform.position));
            Assert.All(team, m => Assert.Equal(group, m.transform.parent));
            Assert.All(team, m => Assert.InRange(m.GetComponent<AIController>().speed, 2, 4));
        }
    }

    [Fact]
    public void MatchClock()
    {
        Host.Load("Field");
        GameManager.timer = null;
        Host.Do("run 1");
        Assert.Equal(90, Game.timeLeft);
        Host.Do("click Canvas StartGame", "run 9.8");
        Assert.Equal("01 : 15", Text("Timer"));
        Assert.False(Game.gameOver);
        Host.Do("run 51");
        Assert.True(Game.gameOver);
        Assert.Single(AndroidJavaObject.Calls, "show_Inter_Ad()");
    }

    [Fact]
    public void PlayerRunning()
    {
        Kickoff();
        var anim = Player.GetComponentInChildren<CharacterAnimations>();
        GameObject bubble = Player.GetComponent<PlayerMovement>().speedBubble.gameObject;
        Vector3 from = Player.transform.position;
        Host.Do("stick 1 0", "run 1");
        Assert.Equal(180, Player.transform.eulerAngles.y, 2);
        Near(from + new Vector3(0, 0, -9), Player.transform.position, 0.01f);
        Assert.Equal(CharacterAnimations.AnimationState.WithoutBallRunning, anim.currentState);
        Assert.True(bubble.activeSelf);

        from = Player.transform.position;
        Host.Do("stick 0 0", "run 0.5");
        Near(from, Player.transform.position);
        Assert.Equal(CharacterAnimations.AnimationState.Idle1, anim.currentState);
        Assert.False(bubble.activeSelf);

        Host.Do($"touch {P} {B}");
        Assert.Equal(CharacterAnimations.AnimationState.WithBallRunning, anim.currentState);
        Assert.True(bubble.activeSelf);

        Player.transform.position = new Vector3(0, 3, 0);
        Host.Do("run 0.1");
        Assert.Equal(1.55f, Player.transform.position.y);
    }

    [Fact]
    public void PlayerBallPlay()
    {
        Kickoff();
        GameObject player = Player;
        var control = player.GetComponent<PlayerController>();
        Host.Do($"touch {P} {B}");
        Assert.Same(player.transform, Ball.transform.parent);
        Near(new Vector3(0, 1.25f, 1.25f), Ball.transform.localPosition);
        Assert.True(control.isCarringBall);

        // A RedOpponent takes the ball: it drops and the player is pushed back for 0.45 s.
        Vector3 from = player.transform.position;
        Host.Do($"touch {P} TeamB0");
        Assert.Null(Ball.transform.parent);
        Assert.True(control.playerMovingBack);
        Host.Do("run 0.3");
        Assert.False(control.playerMovingBack);
        Assert.True(Kinematic(player));
        Near(from + new Vector3(-4.5f, 0, 0), player.transform.position, 0.3f);

        // Without the ball the player flings RedOpponents away; each is replaced 2 s later.
        GameObject b1 = Find("TeamB1"), b2 = Find("TeamB2");
        Host.Do($"touch {P} TeamB1", $"touch {P} TeamB2");
        Assert.Null(b1.GetComponent<Collider>());
        Assert.True(b1.GetComponent<Rigidbody>().velocity.y > 0);
        while (Game.teamB.Count < 5) Engine.Frame();
        Assert.False(b1);
        Assert.False(b2);
        Near(Game.teamBSpawnPos[1].position, Game.teamB[3].transform.position, 0.15f);
        Near(Game.teamBSpawnPos[2].position, Game.teamB[4].transform.position, 0.15f);

        // A touchdown: the win camera, slow motion, one point for team A.
        Host.Do($"touch {P} {B}", $"touch {P} BlueEnd");
        Camera win = Find("Win Camera").GetComponent<Camera>();
        Assert.Equal(2, win.depth);
        Near(player.transform.position + new Vector3(0, 4, -8), win.transform.position);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(1, Game.teamAScore);
    }

    [Fact]
    public void AITeams()
    {
        Kickoff();
        GameObject a0 = Find("TeamA0"), a1 = Find("TeamA1"), b0 = Find("TeamB0");
        var ai = a0.GetComponent<AIController>();
        Assert.Same(Ball.transform, ai.Target);
        Vector3 from = a0.transform.position;
        Host.Do("run 0.5");
        Assert.InRange((a0.transform.position - from).magnitude, ai.speed * 0.75f - 0.1f, ai.speed * 0.75f);
        Near((Ball.transform.position - a0.transform.position).normalized, a0.transform.forward, 0.1f);

        Host.Do($"touch TeamA0 {B}", "run 0.5");
        Assert.Same(a0.transform, Ball.transform.parent);
        Near(new Vector3(0, 1.2f, 0.9f), Ball.transform.localPosition);
        Assert.Same(Find("BlueEnd").transform, ai.Target);
        Assert.Equal(new[] { "Idle1", "RunningWithoutBall", "RunningWithBall" }, a0.GetComponentInChildren<Animator>().triggers);

        // Team B tackles the carrier: the ball drops and the carrier is knocked back for 1 s.
        Host.Do("touch TeamB0 TeamA0");
        Assert.Null(Ball.transform.parent);
        Assert.False(ai.enabled);
        Host.Do("run 0.7");
        Assert.True(ai.enabled && Kinematic(a0));

        // ... and a player without it is flung, hidden after 2 s and back at a Team A spawn point.
        Host.Do("touch TeamB1 TeamA1");
        Assert.False(Kinematic(a1));
        Host.Do("run 1.35");
        Assert.True(a1.activeSelf && Kinematic(a1));
        Assert.Contains(Game.teamASpawnPos.Skip(1), p => (p.position - a1.transform.position).magnitude < 0.25f);

        // A team B carrier that meets team A drops the ball and is knocked back for 0.3 s.
        Host.Do($"touch TeamB0 {B}", "touch TeamB0 TeamA2");
        Assert.Null(Ball.transform.parent);
        Assert.False(Kinematic(b0));
        Host.Do("run 0.2");
        Assert.True(Kinematic(b0));

        Host.Do($"touch TeamB0 {B}", "touch TeamB0 RedEnd");
        Assert.Equal((0, 1), (Game.teamAScore, Game.teamBScore));
        Assert.Equal(2, Find("Win Camera").GetComponent<Camera>().depth);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void OtherAI()
    {
        Kickoff();
        GameObject red = Find("AIPlayer1"), other = Find("AIPlayer2");
        var ai = red.GetComponent<AIController>();
        Host.Do("run 0.1");
        Assert.Same(Ball.transform, ai.Target);

        // A carrier that meets the other AI player drops the ball and chases it again.
        Host.Do($"touch AIPlayer1 {B}", "touch AIPlayer1 AIPlayer2");
        Assert.Null(Ball.transform.parent);
        Assert.Same(Ball.transform, ai.Target);

        // After its touchdown both play the next kick-off, with one ball.
        Host.Do("run 0.2", $"touch AIPlayer1 {B}", "touch AIPlayer1 BlueEnd", "run 0.5");
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.tag == "Ball");
        Assert.All(new[] { red, other }, p => Assert.Same(Ball.transform, p.GetComponent<AIController>().Target));
        Host.Do($"touch {P} {B}");
        Assert.Same(Player.transform, ai.Target);

        // It tackles the carrier: the ball drops and the player is pushed back for 0.45 s.
        Host.Do($"touch AIPlayer1 {P}");
        Assert.Null(Ball.transform.parent);
        Assert.False(Kinematic(Player));
        Host.Do("run 0.3");
        Assert.True(Kinematic(Player));

        Host.Do($"touch AIPlayer1 {B}");
        Assert.Same(red.transform, Ball.transform.parent);
        Assert.Same(Find("BlueEnd").transform, ai.Target);

        // Another AI player knocks the carrier out: the ball drops, the carrier goes after 2 s.
        Host.Do("touch AIPlayer2 AIPlayer1");
        Assert.Null(Ball.transform.parent);
        Assert.Null(red.GetComponent<Collider>());
        Host.Do("run 1.4");
        Assert.False(red);

        // A carrier that meets the player loses the ball and goes after 1.5 s.
        Host.Do($"touch AIPlayer2 {B}", $"touch AIPlayer2 {P}");
        Assert.Null(Ball.transform.parent);
        Assert.Null(other.GetComponent<Collider>());
        Host.Do("run 1");
        Assert.False(other);
    }

    [Fact]
    public void Reset()
    {
        Kickoff();
        GameObject player = Player, a0 = Find("TeamA0"), b0 = Find("TeamB0");
        Host.Do($"touch TeamA0 {B}", "touch TeamA0 BlueEnd", "run 0.9");
        Assert.True(Game.AddScore && player);
        Host.Do("run 0.2");
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal(-1, Find("Win Camera").GetComponent<Camera>().depth);
        Assert.False(Game.AddScore);
        Assert.False(player || a0 || b0);
        Near(new Vector3(-10, 1.55f, 0), Player.transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.tag == "Ball");
        Host.Do("run 0.1");
        Assert.Equal((3, 3), (Game.teamA.Count(m => m), Game.teamB.Count(m => m)));
    }

    /// <summary>A carrier whose tackler is flung before letting it up lies 4 s, the second time too.</summary>
    [Fact]
    public void EachKnockDownLastsFourSeconds()
    {
        Kickoff();
        GameObject a0 = Find("TeamA0");
        foreach (string b in new[] { "TeamB0", "TeamB1" })
        {
            Host.Do($"touch TeamA0 {B}", $"touch {b} TeamA0", $"touch {P} {b}", "run 2.6");
            Assert.False(Kinematic(a0));
            Host.Do("run 0.1");
            Assert.True(Kinematic(a0));
        }
    }

    /// <summary>Up the stick runs +x on the field, right runs -z, in every quadrant.</summary>
    [Fact]
    public void JoystickAngleByQuadrant()
    {
        Kickoff();
        foreach (var (h, v) in new[] { (0, 1), (1, 1), (1, 0), (1, -1), (0, -1), (-1, -1), (-1, 0), (-1, 1) })
        {
            Vector3 from = Player.transform.position;
            Host.Do($"stick {h} {v}", "run 0.5");
            Near(from + new Vector3(v, 0, -h).normalized * 4.5f, Player.transform.position, 0.01f);
        }
    }

    [Fact]
    public void ScoreCountedOncePerTouchdown()
    {
        Kickoff();
        Host.Do($"touch {P} {B}", $"touch {P} BlueEnd", $"touch {P} BlueEnd");
        Assert.Equal(1, Game.teamAScore);
        Host.Do("run 1.2");

        // At the other side's end a carrier scores nothing; at its own, once until the Reset.
        Host.Do($"touch TeamA0 {B}", "touch TeamA0 RedEnd");
        Assert.Equal((1, 0), (Game.teamAScore, Game.teamBScore));
        Host.Do("touch TeamA0 BlueEnd", "touch TeamA0 BlueEnd");
        Assert.Equal(2, Game.teamAScore);
    }
}
