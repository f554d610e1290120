using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The ball game. The Canvas's start button (CanvasScript.StartGame) has GameManager spawn the
    /// player and the ball from its prefabs, and both teams 0.1 s later at its spawn points. The
    /// player runs to BlueEnd at +x, team B to RedEnd at -x.
    /// </summary>
    static void Field()
    {
        GameObject manager = Obj("GameManager");
        var game = manager.AddComponent<GameManager>();
        game.service = manager.AddComponent<Service>();
        game.timeLeft = 90;
        game.teamA = new List<GameObject>();
        game.teamB = new List<GameObject>();
        game.TeamAgroup = Obj("TeamAgroup").transform;
        game.TeamBgroup = Obj("TeamBgroup").transform;
        game.teamASpawnPos = SpawnPoints(manager, "TeamASpawn", -4, 90);
        game.teamBSpawnPos = SpawnPoints(manager, "TeamBSpawn", 4, 270);
        game.teamAPlayerPrefab = TeamMember("TeamA", "BlueOpponent");
        game.teamBPlayerPrefab = TeamMember("TeamB", "RedOpponent");

        // The player: PlayerController counts the ball as its fourth child.
        GameObject player = Prefab("Player", "Player");
        Model(player);
        ParticleSystem bubble = Obj("SpeedBubble", player).AddComponent<ParticleSystem>();
        Obj("Shadow", player);
        player.AddComponent<PlayerMovement>().speedBubble = bubble;
        player.AddComponent<PlayerController>();
        player.AddComponent<CharacterController>();
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<SphereCollider>().isTrigger = true;
        game.playerPrefab = player;

        GameObject ball = Prefab("Ball", "Ball");
        ball.AddComponent<CapsuleCollider>().isTrigger = true;
        ball.AddComponent<Rigidbody>();
        game.ballPrefab = ball;

        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<CanvasScript>().timerText = Label("Timer", canvas);
        Obj("Fixed Joystick", canvas).AddComponent<FixedJoystick>();

        // FirstStep turns the follow camera on and points it at the player.
        GameObject camera = MainCamera(new Vector3(-20, 11.55f, 0));
        var follow = camera.AddComponent<CameraController>();
        follow.offset = new Vector3(-10, 10, 0);
        follow.speed = 20;
        follow.enabled = false;

        GameObject winCamera = Obj("Win Camera");
        winCamera.AddComponent<Camera>().depth = -1;
        winCamera.AddComponent<WinCamera>().winoffset = new Vector3(0, 4, -8);

        foreach (var (end, x) in new[] { ("BlueEnd", 25f), ("RedEnd", -25f) })
        {
            GameObject zone = Obj(end, null, end);
            zone.transform.position = new Vector3(x, 0, 0);
            zone.AddComponent<BoxCollider>().isTrigger = true;
        }

        // Two AIPlayerController players, which run the ball to BlueEnd. The start button's click
        // list shows them beside CanvasScript.StartGame, as their Start looks up the player and the
        // ball that StartGame spawns.
        GameObject others = Obj("OtherAI");
        for (int n = 1; n <= 2; n++)
        {
            GameObject ai = Obj("AIPlayer" + n, others, "Opponent");
            ai.transform.position = new Vector3(10, 1.55f, 8 * n - 12);
            Model(ai);
            Obj("Dust", ai).AddComponent<ParticleSystem>();
            ai.AddComponent<Rigidbody>().isKinematic = true;
            ai.AddComponent<AIController>().speed = 3;
            ai.AddComponent<AIPlayerController>().endPoint = GameObject.Find("BlueEnd").transform;
            ai.AddComponent<SphereCollider>().isTrigger = true;
            ai.AddComponent<CapsuleCollider>();
        }
        others.SetActive(false);
        canvas.AddComponent<StartButton>().alsoShows = others;
    }

    // The host's part of the start button: the rest of its click list.
    class StartButton : MonoBehaviour
    {
        public GameObject alsoShows;
        void StartGame() => alsoShows.SetActive(true);
    }

    /// <summary>Three spawn points across the field at x, facing yaw.</summary>
    static Transform[] SpawnPoints(GameObject parent, string name, float x, float yaw)
    {
        var points = new Transform[3];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = Obj(name + i, parent).transform;
            points[i].position = new Vector3(x, 1.55f, 8 * i - 8);
            points[i].eulerAngles = new Vector3(0, yaw, 0);
        }
        return points;
    }

    /// <summary>A team prefab: AICollisionController counts the ball as its third child.</summary>
    static GameObject TeamMember(string name, string tag)
    {
        GameObject member = Prefab(name, tag);
        Model(member);
        Obj("Dust", member).AddComponent<ParticleSystem>();
        member.AddComponent<Data>();
        member.AddComponent<Rigidbody>().isKinematic = true;
        member.AddComponent<AIController>();
        member.AddComponent<AICollisionController>();
        member.AddComponent<SphereCollider>().isTrigger = true;
        member.AddComponent<CapsuleCollider>();
        return member;
    }

    static void Model(GameObject character)
    {
        GameObject model = Obj("Model", character);
        model.AddComponent<Animator>();
        model.AddComponent<CharacterAnimations>();
    }
}
