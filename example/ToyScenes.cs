/*
 * Builds the toy game's menu and round. The menu gets four character models, only the first
 * unlocked, music that the sound button controls, and Global filled with its texts and models. The
 * round gives Global its labels and hidden end messages, and builds ten players, the Player and
 * Ai1 to Ai9, each with a ring of toys, a head object and a name tag, plus three loose toys.
 * Hidden deactivates an object and hands it back, so it can be assigned in one expression.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The toy game's menu: Global on the camera, with its texts, the character models and the music.
    static void MNMainMenu()
    {
        var bgm = Obj("GameBGM");
        // The same AudioSource goes to SoundBtnConsole below.
        var music = bgm.AddComponent<AudioSource>();
        bgm.AddComponent<GameBGM>();
        Obj("RandomName").AddComponent<RandomName>();

        var models = Obj("PLayerMainMenu");
        for (int n = 1; n <= 4; n++)
        {
            var model = Obj(n.ToString(), models);
            model.AddComponent<MeshRenderer>();
            model.AddComponent<DisableChar>();
            // isLock is false only for model "1"; child "0" of each model carries its
            // SpriteRenderer.
            model.AddComponent<PlayerLock>().isLock = n > 1;
            Obj("0", model).AddComponent<SpriteRenderer>();
        }

        var sound = Obj("SoundBtn");
        sound.AddComponent<Image>();
        var button = sound.AddComponent<SoundBtnConsole>();
        button.soundOn = new Sprite();
        button.soundOff = new Sprite();
        button.audioSource = music;

        var camera = MainCamera();
        var global = camera.AddComponent<Global>();
        camera.AddComponent<Service>();
        global.lockImage = Obj("lockImage");
        global.newImage = Obj("newImage");
        global.GetVideotoReward = Obj("GetVideotoReward");
        global.CurrentNum = Label("CurrentNum");
        global.CurrentRequire = Label("CurrentRequire");
        global.currentName = Label("currentName");
        global.playerName = Label("playerName");
        global.PLayerMainMenu = models;
        global.OurCharacterNumber = 4;
        // One entry per character, four in all, as OurCharacterNumber says.
        global.CurrentReNum = new[] { 0, 5, 10, 20 };
        global.OurCharacterSprites = Enumerable.Range(0, 4).Select(_ => new Sprite()).ToList();
    }

    // A round: the camera with Global, the player and nine opponents (the kill count's 9) with their
    // rings, loose toys, the kill message, the joystick and a name tag for each player.
    static void SampleScene()
    {
        var camera = MainCamera();
        var global = camera.AddComponent<Global>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.CameraSize = 5;
        camera.AddComponent<Service>();
        global.CurrentLevel = Label("CurrentLevel");
        global.timerText = Label("timerText");
        global.allKilled = Label("allKilled");
        global.myKilled = Label("myKilled");
        global.first = Label("first").gameObject;
        global.second = Label("second").gameObject;
        global.third = Label("third").gameObject;
        global.fourth = Label("fourth").gameObject;
        global.Fifth = Label("Fifth").gameObject;
        global.YouWon = Hidden(Label("YouWon").gameObject);
        global.YouLose = Hidden(Label("YouLose").gameObject);
        global.YouWon.AddComponent<MessageBehaviour>();
        global.YouLose.AddComponent<MessageBehaviour>();
        global.TapToContinue = Hidden(Label("TapToContinue").gameObject);
        global.GetVideo = Hidden(Label("GetVideo").gameObject);
        // ChildBehaviour indexes this list with the saved CurrentChar (default 1) minus 1, so
        // characters 1 to 4 need these four sprites.
        global.OurCharacterSprites = Enumerable.Range(0, 4).Select(_ => new Sprite()).ToList();

        var message = Obj("KillMessage");
        message.AddComponent<Image>();
        message.AddComponent<PlayerKilledMessage>();
        Label("KilledName", Obj("KillPanel", message));
        var psKill = Prefab("PsKill");
        Obj("Particles", psKill).AddComponent<ParticleSystem>();
        Obj("Joystick").AddComponent<MNJoystick>();

        int toy = 0;
        // Toys are numbered in creation order, Toy1 onward. A toy on a ring starts kinematic with
        // its collider off, the state ChildBehaviour leaves a toy in after picking it up; a loose
        // toy has no parent, the only kind ChildBehaviour picks up, and keeps a live collider and
        // a non-kinematic body.
        GameObject Toy(GameObject ring, Vector3 position)
        {
            var go = Obj("Toy" + ++toy, ring, "Toy");
            go.transform.localPosition = position;
            var body = go.AddComponent<Rigidbody>();
            body.isKinematic = ring;
            go.AddComponent<SphereCollider>().enabled = !ring;
            Obj("Sprite", go).AddComponent<SpriteRenderer>();
            go.AddComponent<RotateAroundParent>();
            return go;
        }
        // The three loose toys come first, Toy1 to Toy3, at x -6, 0 and 6.
        for (int n = 0; n < 3; n++) Toy(null, new Vector3(-6 + 6 * n, 0, -10));

        var players = new List<GameObject>();
        // Toys per ring by player index: the Player 3, Ai1 4, Ai2 2, Ai3 1, the rest none, so the
        // ring toys are Toy4 to Toy13.
        int[] toys = { 3, 4, 2, 1, 0, 0, 0, 0, 0, 0 };
        for (int n = 0; n < 10; n++)
        {
            var player = Obj(n == 0 ? "Player" : "Ai" + n, null, n == 0 ? "Player" : "Target");
            // Players stand 12 apart along x: the Player at -24, Ai9 at 84.
            player.transform.position = new Vector3(12 * n - 24, 0, 0);
            // The ring is made before the head, so it is the player's child 0; its scripts reach
            // the player through transform.parent.
            var ring = Obj(n == 0 ? "PlayerRing" : "Ring" + n, player);
            for (int t = 0; t < toys[n]; t++) Toy(ring, Vector3.zero);
            var trigger = ring.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            var holder = Obj(n == 0 ? "PlayerHead" : "Head" + n, player);
            holder.AddComponent<NamePosition>();
            if (n == 0)
            {
                player.AddComponent<Rigidbody>();
                var control = player.AddComponent<PlayerControl>();
                control.Speed = 5;
                control.RotationSpeed = 5;
                // ChildBehaviour's Start reads PlayerControl.RotationSpeed from its parent, added
                // just above.
                ring.AddComponent<ChildBehaviour>();
                // CameraFollow takes its offset from Player in Start, so Player must be set here.
                follow.Player = player.transform;
            }
            else
            {
                // Each opponent gets a distinct RotationSpeed, from 1 for Ai1 to 9 for Ai9.
                player.AddComponent<AiControl>().RotationSpeed = n;
                var behaviour = ring.AddComponent<ChildBehaviourAi>();
                behaviour.UiKill = message;
                behaviour.PsKill = psKill;
            }
            var tag = Label(n == 0 ? "OurPlayerName" : "AiName" + n).gameObject.AddComponent<TrackGameObject>();
            tag.TrackObject = holder;
            tag.Offset = new Vector3(0, 30, 0);
            players.Add(player);
        }
        // The Player is at index 0, followed by Ai1 to Ai9 in order.
        global.OurPlayers = players.ToArray();
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }
}
