/*
 * Drives the snake scenes through Host commands, covering the name and character menu, steering,
 * the body trail, loops that close into filled shapes, clearing pieces, the AI snakes, the round
 * end, the tutorial and the camera. Two rule tests then check MeshUtils.TriangulatePoly and the
 * trail indexing directly. CloseALoop produces a closed loop by steering, and Area measures
 * outlines and triangles so that winding and coverage can be compared. QDGlobal.gameStart and
 * GlobalValue.VideoAppear are static and are set around loads to enable steering or to pick which
 * scene a start leads to.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host;

/// <summary>The snake game (GiveTheName, Tutorial, SampleScene3): its jobs, then its rules.</summary>
public class SnakeGameTests
{
    /// <summary>
    /// The named object's component of type T.
    /// </summary>
    static T Get<T>(string name) => Find(name).GetComponent<T>();

    // Steers a diamond that brings the head back to where it started, then node 1, just behind the
    // head, meets node 9 ahead of it: the loop closes.
    static void CloseALoop() => Host.Do("stick 1 1", "run 0.5", "stick 1 -1", "run 0.5", "stick -1 -1", "run 0.5",
        "stick -1 1", "run 0.5", "touch \"Node 1\" \"Node 9\"");

    // Twice the signed area of the outline in x and z, positive when clockwise seen from above (facing up).
    static float Area(IList<Vector3> p) =>
        Enumerable.Range(0, p.Count).Sum(i => p[i].z * p[(i + 1) % p.Count].x - p[i].x * p[(i + 1) % p.Count].z);

    [Fact]
    public void NameAndCharacterMenu()
    {
        GlobalValue.VideoAppear = 0;
        // With no saved name, both texts show the default name and CurrentChar is 1; VideoAppear 0
        // keeps the watch-video button away.
        Host.Load("GiveTheName");
        Assert.Equal("甜甜圈", Text("CurrentName"));
        Assert.Equal("甜甜圈", Text("PlayerName"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        Assert.Null(Find("GetwatchVideoBtn"));

        Host.Do("click Canvas GetInput 小明");
        Assert.Equal("小明", PlayerPrefs.GetString("Name"));
        // An empty input falls back to the default name and marks WeHaveTheName.
        Host.Do("click Canvas GetInput \"\"");
        Assert.Equal("甜甜圈", PlayerPrefs.GetString("Name"));
        Assert.Equal(1, PlayerPrefs.GetInt("WeHaveTheName"));
        Host.Do("click Canvas GetPlayerName");
        // A random name is taken from RandomName's list, shown and saved.
        Assert.Contains(Text("PlayerName"), RandomName.instance.nameLists);
        Assert.Equal(Text("PlayerName"), PlayerPrefs.GetString("Name"));

        Host.Do("click Canvas LeftButtonMinus");
        // The character index cycles from 1 to 4: minus from 1 wraps to 4, and plus from 4 wraps
        // back to 1.
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentChar"));
        Host.Do("click Canvas RightButtonPlus");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChar"));
        Host.Do("click Canvas RightButtonPlus");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChar"));

        // The load comes at the next frame, whose QDGlobal starts the game again.
        QDGlobal.gameStart = true;
        Find("Canvas").SendMessage("startgame");
        // startgame clears gameStart at once, and after the frame the Tutorial is active with
        // ralnodor saved as 10.
        Assert.False(QDGlobal.gameStart);
        Host.Do("run 0.02");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.Equal(10, PlayerPrefs.GetInt("ralnodor"));

        GlobalValue.VideoAppear = 1;
        Host.Do("load GiveTheName");
        GlobalValue.VideoAppear = 0;
        // VideoAppear 1 during the load shows the button, and startgame from this load leads to
        // SampleScene3.
        Assert.NotNull(Find("GetwatchVideoBtn"));
        QDGlobal.gameStart = true;
        Find("Canvas").SendMessage("startgame");
        Assert.False(QDGlobal.gameStart);
        Host.Do("run 0.02");
        Assert.Equal("SampleScene3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SnakeSteering()
    {
        Host.Load("Tutorial");
        Assert.Equal(10, Find("Snake").transform.childCount);
        var head = Find("Head");
        var body = head.GetComponent<Rigidbody>();
        Host.Do("run 0.1");
        // The head starts moving along +z at 27.
        Near(new Vector3(0, 0, 27), body.velocity);

        // One axis alone leaves the velocity; both set it, and the held touch turns the head.
        Host.Do("stick 1 0", "run 0.1");
        // One axis alone leaves the velocity unchanged.
        Near(new Vector3(0, 0, 27), body.velocity);
        Host.Do("stick 0.6 0.8", "run 0.1");
        // Both axes set the velocity to the stick direction (0.6, 0, 0.8) at magnitude 30, which
        // gives (18, 0, 24).
        Near(new Vector3(18, 0, 24), body.velocity);
        Near(new Vector3(0.6f, 0, 0.8f), head.transform.forward);
        Vector3 at = head.transform.position;
        Host.Do("stick 0 0", "run 0.5");
        Near(new Vector3(18, 0, 24), body.velocity);
        // Releasing the stick keeps the velocity, so 0.5 s later the head is about (9, 0, 12)
        // further on.
        Near(at + new Vector3(9, 0, 12), head.transform.position, 0.7f);

        QDGlobal.gameStart = false;
        // While gameStart is false, stick input is ignored.
        Host.Do("stick -1 -1", "run 0.1");
        Near(new Vector3(18, 0, 24), body.velocity);
        Near(new Vector3(0.6f, 0, 0.8f), head.transform.forward);
    }

    [Fact]
    public void BodyTrailAndGrowth()
    {
        Host.Load("Tutorial");
        Host.Do("run 2.5");
        Transform snake = Find("Snake").transform;
        for (int i = 1; i < snake.childCount; i++)
        {
            // Going straight, every node stays on x = 0, each behind the one before it.
            Assert.Equal(0, snake.GetChild(i).position.x, 3);
            Assert.True(snake.GetChild(i).position.z < snake.GetChild(i - 1).position.z);
        }

        var movement = snake.GetComponent<OurPlayerMovemnt>();
        float scale = 0.24f;
        foreach (float speed in new[] { 33, 36.3f, 39.93f, 43.923f })
        {
            // Each resize raises Speed by 10% (30 to 33 to 36.3) and scales every node by 1.16
            // (0.24 to 0.2784).
            Host.Do("click Snake ResizeTheSnakeNodes", "run 0.3");
            scale *= 1.16f;
            Assert.Equal(speed, movement.Speed, 3);
            foreach (Transform node in snake) Assert.Equal(scale, node.localScale.x, 4);
        }
        // The fifth resize adds a node instead, making 11 children and a 106-point path, with the
        // speed unchanged.
        Host.Do("click Snake ResizeTheSnakeNodes");
        Assert.Equal(11, snake.childCount);
        Assert.Equal(106, snake.GetComponent<PathExample>().pathLength);
        Assert.Equal(43.923f, movement.Speed, 3);
    }

    [Fact]
    public void LoopClosureBuildsTheShape()
    {
        Host.Load("Tutorial");
        CloseALoop();
        var snake = Find("Snake");
        var shape = Find("Mesh");
        Mesh mesh = shape.GetComponent<MeshFilter>().sharedMesh;
        // The head and nodes 1 to 9, wholly covered by up-facing triangles.
        Assert.Equal(10, mesh.vertices.Length);
        // Splits the flat index list into triangles of three corner positions.
        var triangles = Enumerable.Range(0, mesh.triangles.Length / 3)
            .Select(t => new[] { 0, 1, 2 }.Select(k => mesh.vertices[mesh.triangles[3 * t + k]]).ToList()).ToList();
        Assert.All(triangles, t => Assert.True(Area(t) > 0));
        // The triangle areas add up to the outline's area, measured in either winding.
        Assert.Equal(Mathf.Abs(Area(mesh.vertices)), triangles.Sum(Area), 2);
        // The shape uses the snake's ThisDestructColor material itself, not a copy.
        Assert.Same(snake.GetComponent<ExampleMesh>().ThisDestructColor, shape.GetComponent<MeshRenderer>().material);
        var collider = shape.GetComponent<MeshCollider>();
        // A convex trigger collider, so the shape detects pieces without colliding with them.
        Assert.True(collider.convex && collider.isTrigger);
        var destructor = shape.GetComponent<DestructorBehaviour>();
        Assert.Same(Camera.main.GetComponent<QDGlobal>().explosionColor, destructor.explosionparticle);
        Assert.Same(snake.GetComponent<SnakeController>(), destructor.controller);

        // The node's collider is off for 0.5 s; a node behind it builds nothing.
        var box = Get<BoxCollider>("Node 1");
        Assert.False(box.enabled);
        Host.Do("run 0.5");
        Assert.True(box.enabled);
        // A closing touch in this direction, from node 9 to node 1, adds no second mesh.
        Host.Do("touch \"Node 9\" \"Node 1\"");
        Assert.Single(Object.FindObjectsOfType<MeshFilter>());

        // The fan: every triangle from the first point, in both windings.
        Host.Do("click Snake BuildSecondMeshIfThereisTwoCross");
        // The newest filter is the fan just built.
        Mesh fan = Object.FindObjectsOfType<MeshFilter>().Last().sharedMesh;
        // Each of the n - 2 fan triangles appears twice, so 10 vertices give 48 indices.
        Assert.Equal(6 * (fan.vertices.Length - 2), fan.triangles.Length);
        for (int t = 0; t < fan.triangles.Length; t += 6)
        {
            Assert.Equal(0, fan.triangles[t]);
            // The second copy of each triangle lists the same indices reversed.
            Assert.Equal(fan.triangles.Skip(t).Take(3).Reverse(), fan.triangles.Skip(t + 3).Take(3));
        }

        // startthegame turns a switched-off collider on 2 s later.
        box.enabled = false;
        // The collider stays off at 1.9 s and is on by 2.1 s.
        Host.Do("click \"Node 1\" startthegame", "run 1.9");
        Assert.False(box.enabled);
        Host.Do("run 0.2");
        Assert.True(box.enabled);
    }

    [Fact]
    public void ClearingAndScore()
    {
        Host.Load("SampleScene3");
        CloseALoop();
        var snake = Find("Snake").GetComponent<SnakeController>();
        var destructor = Get<DestructorBehaviour>("Mesh");
        Host.Do("touch Mesh Piece1");
        // Clearing Piece1 paints Block1 in the snake's colour, adds 10 points, plays the explosion
        // and removes the piece.
        Assert.Equal(snake.Mat.col, Get<MeshRenderer>("Block1").material.color);
        Assert.Equal(10, snake.Score);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Null(Find("Piece1"));
        Assert.Equal(33, snake.GetComponent<OurPlayerMovemnt>().Speed, 3);
        // Each clear also raises the speed 10% and multiplies the camera's height offset by 1.002,
        // once for each factor here.
        Assert.Equal(30 * 1.002f * 1.002f, QDCameraFollow.newyoffset, 3);
        Assert.Same(snake.gameObject, Camera.main.GetComponent<QDGlobal>().OurPlayers.Last());
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("show_Phone_Vibrator()", AndroidJavaObject.Calls);
        Host.Do("run 0.5");
        // The fading texture is at half alpha after 0.5 s, and the shape is gone after 1 s.
        Assert.Equal(0.5f, destructor.texture.GetPixel(0, 0).a, 1);
        Host.Do("run 0.5");
        Assert.Null(Find("Mesh"));

        // A loop of the wandering Ai snake clears a piece in its colour, scores and adds a part.
        Random.InitState(0);
        // Seeding before the load makes the AI snake's random choices repeat from run to run.
        Host.Load("SampleScene3");
        Host.Do("run 2.9", "touch \"AiNode 4\" \"AiNode 2\"", "touch Mesh Piece1");
        var ai = Find("AiSnake");
        Assert.Equal(Color.red, Get<MeshRenderer>("Block1").material.color);
        Assert.Equal(10, ai.GetComponent<SnakeController>().Score);
        // The AI's clear paints the block red, adds 10 points to its score and gives it a seventh
        // part.
        Assert.Equal(7, ai.transform.childCount);

        // In the tutorial the block turns yellow, and the shape fades in, then out.
        Host.Load("Tutorial");
        CloseALoop();
        Material look = Get<MeshRenderer>("Mesh").material;
        Host.Do("touch Mesh Piece1");
        Assert.Equal(Color.yellow, Get<MeshRenderer>("Block1").material.color);
        Host.Do("run 0.5");
        // The tutorial's shape material is nearly opaque at 0.5 s, half at 0.75 s, and the shape
        // is destroyed by 1.05 s.
        Assert.InRange(look.color.a, 0.9f, 1);
        Host.Do("run 0.25");
        Assert.Equal(0.5f, look.color.a, 1);
        Host.Do("run 0.3");
        Assert.Null(Find("Mesh"));
    }

    [Fact]
    public void AiSnakes()
    {
        Random.InitState(6);
        Host.Load("SampleScene3");
        var ai = Find("AiSnake");
        Assert.Equal(6, ai.transform.childCount);
        var agent = Get<NavMeshAgent>("AiHead");
        Host.Do("run 1");
        // Head scale 2.4: 20 × 2.4 / 2.
        Assert.Equal(24, agent.speed, 3);
        // The AI head has moved more than 1 unit away from its snake's root.
        Assert.True(Vector3.Distance(Find("AiHead").transform.position, ai.transform.position) > 1);

        Host.Do("touch AiSnake Piece3");
        // Touching a piece sets both the agent's destination and the tracked point to it.
        Near(Find("Piece3").transform.position, agent.destination);
        Near(Find("Piece3").transform.position, ai.GetComponent<AiBehaviour>().trackedPoint);
        // Key k adds a part, and the AI's path grows to 106 points.
        Host.Do("key k");
        Assert.Equal(7, ai.transform.childCount);
        Assert.Equal(106, ai.GetComponent<PathExample>().pathLength);
    }

    [Fact]
    public void RoundEndAndResults()
    {
        GlobalValue.VideoAppear = 0;
        Host.Load("SampleScene3");
        CloseALoop();
        // After 88 s the timer reads 0 : 00, but the results come one second later.
        Host.Do("touch Mesh Piece1", "run 88");
        Assert.Equal("0 : 00", Text("timerText"));
        Assert.Null(Find("ResultPanel"));
        Host.Do("run 1");
        Assert.False(QDGlobal.gameStart);
        Assert.NotNull(Find("ResultPanel"));
        // The results list the player first with 10 points and the AI snake with 0.
        Assert.Equal(new[] { "玩家", "10", "小蛇", "0" }, new[] { "Rank1Name", "Rank1Score", "Rank2Name", "Rank2Score" }.Select(Text));
        Assert.Null(Find("GetwatchVideoBtn"));
    }

    [Fact]
    public void Tutorial()
    {
        Host.Load("Tutorial");
        Transform hint = Find("HintSnake").transform;
        Material mat = hint.GetComponent<global::Tutorial>().mat;
        Assert.Equal(8, hint.childCount);
        Assert.All(hint.Cast<Transform>(), node => Assert.Same(mat, node.GetComponent<Renderer>().material));
        // The hint snake has both enabled and disabled colliders, and its first node's is enabled.
        Assert.Equal(new[] { true, false }, hint.Cast<Transform>().Select(n => n.GetComponent<MeshCollider>().enabled).Distinct());
        Assert.True(hint.GetChild(0).GetComponent<MeshCollider>().enabled);

        // The eye shows 1 s, then hides 0.5 s; the arrow bobs 1 down and back.
        var eye = Find("Eye");
        var arrow = Find("Arrow");
        Host.Do("run 0.5");
        Assert.True(eye.activeSelf);
        // At 0.5 s the bobbing arrow is at height 17.7.
        Assert.Equal(17.7f, arrow.transform.position.y, 1);
        Host.Do("run 0.6");
        Assert.False(eye.activeSelf);
        Host.Do("run 0.5");
        Assert.True(eye.activeSelf);

        CloseALoop();
        Host.Do("touch Mesh Piece1", "run 0.5");
        // After Piece1 is cleared the hint fades out fully within 0.5 s, and the arrow moves to
        // (-56.6, 125) in x and z.
        Assert.Equal(0, mat.color.a, 3);
        Assert.Equal(new Vector2(-56.6f, 125), new Vector2(arrow.transform.position.x, arrow.transform.position.z));
        QDGlobal.gameStart = true;
        Host.Do("touch Mesh Piece2");
        // Clearing Piece2 while the game runs loads SampleScene3 and clears gameStart.
        Assert.Equal("SampleScene3", SceneManager.GetActiveScene().name);
        Assert.False(QDGlobal.gameStart);

        // Left alone, the tutorial starts over after 20 s.
        Host.Load("Tutorial");
        arrow = Find("Arrow");
        Host.Do("run 19.9");
        Assert.True(arrow);
        Host.Do("run 0.2");
        // The arrow is destroyed between 19.9 s and 20.1 s, when the Tutorial reloads with a new
        // one.
        Assert.False(arrow);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("Arrow"));
    }

    [Fact]
    public void CameraFollows()
    {
        Host.Load("Tutorial");
        Host.Do("run 1");
        Transform camera = Camera.main.transform, head = Find("Head").transform;
        Assert.Equal(30, camera.position.y, 3);
        Assert.Equal(head.position.x, camera.position.x, 3);
        // The camera follows at height 30, on the head's x, between 15 and 17 units behind it.
        Assert.InRange(camera.position.z, head.position.z - 17, head.position.z - 15);

        var follow = camera.GetComponent<QDCameraFollow>();
        Host.Do("click \"Main Camera\" DoSize", "run 0.1");
        // DoSize multiplies both offsets by 1.002: 30 to 30.06 and -15 to -15.03.
        Assert.Equal(30.06f, follow.Yoffset, 3);
        Assert.Equal(-15.03f, follow.Zoffset, 3);
        // AddOffset 5 adds 5 to the height and moves the camera 5 further back, reaching both
        // within 0.5 s.
        Host.Do("click \"Main Camera\" AddOffset 5", "run 0.5");
        Assert.Equal(35.06f, follow.Yoffset, 3);
        Assert.Equal(-20.03f, follow.Zoffset, 3);
        Assert.Equal(35.06f, camera.position.y, 3);
    }

    [Fact]
    public void Rules_TriangulationOfConcaveOutlines()
    {
        // A U (a fan from its first corner would leave the outline), with a point on an edge and
        // a repeated point, in both windings: up-facing triangles inside it that cover its area.
        var u = new List<Vector3> { new(0, 0, 0), new(3, 0, 0), new(3, 0, 3), new(2, 0, 3), new(2, 0, 2), new(2, 0, 1),
            new(1, 0, 1), new(1, 0, 1), new(1, 0, 3), new(0, 0, 3) };
        // The reversed list gives the other winding.
        foreach (var outline in new[] { u, Enumerable.Reverse(u).ToList() })
        {
            var vertices = new List<Vector3>();
            var triangles = new List<int>();
            MeshUtils.TriangulatePoly(outline, 1, ref vertices, ref triangles);
            float covered = 0;
            for (int t = 0; t < triangles.Count; t += 3)
            {
                var corners = triangles.Skip(t).Take(3).Select(i => vertices[i]).ToList();
                Assert.True(Area(corners) > 0);
                covered += Area(corners);
                Vector3 centre = (corners[0] + corners[1] + corners[2]) / 3;
                // A triangle whose centre lies in x 1 to 2 with z above 1 would be inside the
                // notch, outside the U.
                Assert.False(centre.x > 1 && centre.x < 2 && centre.z > 1, $"triangle in the notch at {centre}");
            }
            // The U is 3 × 3 minus the 1 × 2 notch, 7 in all, and Area gives twice that: 14.
            Assert.Equal(14, covered, 3);
        }
    }

    [Fact]
    public void Rules_PathIndexAtTheTail()
    {
        // Coasting 0.54 a fixed step, one trail point a step: node i of n sits at point
        // round(count × i / n), one step older than the point's index.
        Host.Load("Tutorial");
        Host.Do("run 3");
        Transform snake = Find("Snake").transform, head = snake.GetChild(0);
        // Node 1 is 11 trail points behind the head: 11 × 0.54 = 5.94.
        Assert.Equal(11 * 0.54f, head.position.z - snake.GetChild(1).position.z, 2);
        // Node 9 is 91 points behind: 91 × 0.54 = 49.14.
        Assert.Equal(91 * 0.54f, head.position.z - snake.GetChild(9).position.z, 2);

        // A node added at speed 42: the trail gains 6 points and settles at 105 (index 95 of 11).
        snake.GetComponent<OurPlayerMovemnt>().Speed = 42;
        Host.Do("click Snake ResizeTheSnakeNodes", "run 1");
        // The new tail node sits 96 points behind the head: 96 × 0.54 = 51.84.
        Assert.Equal(96 * 0.54f, head.position.z - snake.GetChild(10).position.z, 2);
    }
}
