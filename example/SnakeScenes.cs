using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
    // The snake game's menu: GetTheName on the canvas with its texts and video button, the names,
    // the music kept across loads, and Service on the camera for the back key.
    static void GiveTheName()
    {
        var camera = MainCamera();
        camera.AddComponent<Service>();
        Obj("RandomName").AddComponent<RandomName>();
        var bgm = Obj("QDGameBGM");
        var music = bgm.AddComponent<AudioSource>();
        music.clip = new AudioClip();
        music.loop = true;
        bgm.AddComponent<QDGameBGM>();

        var canvas = Obj("Canvas");
        var menu = canvas.AddComponent<GetTheName>();
        menu.OurCharacterNumber = 4;
        menu.CurrentName = Label("CurrentName", canvas);
        menu.playerName = Label("PlayerName", canvas);
        menu.GetwatchVideoBtn = Obj("GetwatchVideoBtn", canvas);
    }

    // The tutorial: the round's camera and snake, the hint snake, the two pieces to clear and the arrow.
    static void Tutorial()
    {
        SnakeRound(out GameObject snake);
        // Here the shapes fade in from clear, then out.
        snake.GetComponent<ExampleMesh>().ThisDestructColor.color = new Color(1, 1, 1, 0);

        var hintNode = Prefab("HintNode");
        hintNode.AddComponent<MeshRenderer>();
        hintNode.AddComponent<MeshCollider>();
        var hint = Obj("HintSnake");
        hint.transform.position = new Vector3(15, 0, 25);
        var hintHead = Obj("HintHead", hint);
        hintHead.AddComponent<MeshRenderer>();
        hintHead.AddComponent<MeshCollider>();
        var tutorial = hint.AddComponent<global::Tutorial>();
        tutorial.mat = new Material { color = new Color(1, 1, 1, 0.5f) };
        tutorial.SnakeSize = 8;
        tutorial.PartBodyPrefab = hintNode;
        tutorial.SnakeParts.Add(hintHead.transform);

        // The arrow points at the first piece; TutOne sends it to the second.
        var arrow = Obj("Arrow");
        arrow.transform.position = new Vector3(15, 18.7f, 25);
        arrow.AddComponent<ArrowBehaviour>();

        var one = EnvironementPiece("Piece1", SceneryBlock("Block1", new Vector3(15, 0, 25))).AddComponent<TutOne>();
        one.arrow = arrow;
        one.player = hint;
        EnvironementPiece("Piece2", SceneryBlock("Block2", new Vector3(-56.6f, 0, 125))).AddComponent<TutoTwo>();
    }

    // A round: the camera with the clock, the player's snake, an Ai snake, scenery to clear and the
    // results panel, hidden until the clock ends.
    static void SampleScene3()
    {
        QDGlobal global = SnakeRound(out GameObject snake);
        global.timerText = Label("timerText");

        var aiNode = Prefab("AiNode", "Node");
        aiNode.AddComponent<MeshRenderer>();
        var ai = Obj("AiSnake", null, "Ai");
        ai.transform.position = new Vector3(40, 0, 40);
        // Reports the Ai's contacts (scenery it meets, snakes it bumps).
        ai.AddComponent<SphereCollider>();
        var aiHead = Obj("AiHead", ai);
        aiHead.transform.localScale = Vector3.one * 2.4f;
        aiHead.AddComponent<MeshRenderer>().material = new Material { color = Color.red };
        aiHead.AddComponent<NavMeshAgent>();
        Obj("AiEye", aiHead);
        Obj("AiNamePosition", aiHead).AddComponent<NamePosition>().name = "小蛇";
        var behaviour = ai.AddComponent<AiBehaviour>();
        behaviour.SnakeParts.Add(aiHead.transform);
        behaviour.PartBodyPrefab = aiNode;
        behaviour.SnakeSize = 6;
        behaviour.wanderRadius = 20;
        ai.AddComponent<PathExample>().pathLength = 100;
        ai.AddComponent<SnakeController>().Mat.col = Color.red;
        // Its loops clear pieces too, with the player's kit.
        LoopKit(ai, aiNode, global.gameObject, "AiNode ");
        global.OurPlayers = new[] { snake, ai };

        for (int n = 0; n < 3; n++)
        {
            var block = SceneryBlock("Block" + (n + 1), new Vector3(10 + 5 * n, 0, 40));
            EnvironementPiece("Piece" + (2 * n + 1), block);
            EnvironementPiece("Piece" + (2 * n + 2), block);
        }

        var panel = Obj("ResultPanel");
        var results = panel.AddComponent<TimeOut>();
        results.rankName = new[] { Label("Rank1Name", panel), Label("Rank2Name", panel) };
        results.rankScale = new[] { Label("Rank1Score", panel), Label("Rank2Score", panel) };
        results.GetwatchVideoBtn = Obj("GetwatchVideoBtn", panel);
        panel.SetActive(false);
        global.ResultPanel = panel;
    }

    // The camera (QDGlobal with the explosion, QDCameraFollow, the clearing sound), the joystick
    // and the player's snake: head (eye, name holder), body nodes from the Node prefab, loop kit.
    static QDGlobal SnakeRound(out GameObject snake)
    {
        var explosion = Prefab("Explosion");
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<CFX_AutoStopLoopedEffect>();

        var camera = MainCamera(new Vector3(0, 30, -15));
        var global = camera.AddComponent<QDGlobal>();
        global.explosionColor = explosion;
        var follow = camera.AddComponent<QDCameraFollow>();
        follow.Yoffset = 30;
        follow.Zoffset = -15;
        follow.FollowingSmoothness = 0.5f;
        camera.AddComponent<AudioSource>().clip = new AudioClip();
        Obj("Joystick").AddComponent<Joystick>();

        var node = Prefab("Node", "Node");
        node.AddComponent<MeshRenderer>();

        Color colour = new Color(0.2f, 0.6f, 1f);
        snake = Obj("Snake", null, "Player");
        var head = Obj("Head", snake);
        head.transform.localScale = Vector3.one * 0.24f;
        head.AddComponent<Rigidbody>();
        head.AddComponent<MeshRenderer>().material = new Material { color = colour };
        head.AddComponent<SphereCollider>();
        Obj("Eye", head);
        Obj("NamePosition", head).AddComponent<NamePosition>().name = "玩家";
        head.AddComponent<changeEye>();

        var movement = snake.AddComponent<OurPlayerMovemnt>();
        movement.Speed = 30;
        movement.SnakeSize = 10;
        movement.PartBodyPrefab = node;
        movement.SnakeParts.Add(head.transform);
        var path = snake.AddComponent<PathExample>();
        path.pathLength = 100;
        path.MyCamera = camera;
        snake.AddComponent<SnakeController>().Mat.col = colour;
        LoopKit(snake, node, camera, "Node ");
        follow.FollowedObject = head.transform;
        return global;
    }

    // A block of scenery: its MeshRenderer shows the colour of the snake that cleared a piece.
    static GameObject SceneryBlock(string name, Vector3 position)
    {
        var block = Obj(name);
        block.transform.position = position;
        block.AddComponent<MeshRenderer>();
        return block;
    }

    static GameObject EnvironementPiece(string name, GameObject block)
    {
        var piece = Obj(name, block, "Environement");
        piece.AddComponent<BoxCollider>().isTrigger = true;
        return piece;
    }

    // A snake's loop kit: its body nodes' trigger BoxCollider and CreateAmeshOnCollisionWithBody,
    // ExampleMesh on the snake, and the host's labels for the nodes.
    static void LoopKit(GameObject snake, GameObject node, GameObject camera, string label)
    {
        node.AddComponent<BoxCollider>().isTrigger = true;
        node.AddComponent<CreateAmeshOnCollisionWithBody>();
        var mesh = snake.AddComponent<ExampleMesh>();
        mesh.cam = camera;
        mesh.ThisDestructColor = new Material();
        snake.AddComponent<NodeLabels>().label = label;
    }

    // The host's labels for the body nodes, "Node 1", "Node 2", ... ("AiNode 1", ... on the Ai) from
    // the head back, so that touch can name each one (Instantiate names them all "Node(Clone)").
    class NodeLabels : MonoBehaviour
    {
        public string label;
        void LateUpdate()
        {
            for (int i = 1; i < transform.childCount; i++) transform.GetChild(i).name = label + i;
        }
    }
}
