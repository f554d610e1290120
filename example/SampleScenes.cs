/*
 * Builds the Samples scene by giving each sample script its own object with only the inspector
 * values and children it reads: two cubes for Basics, a target each for Sequences and
 * NormalizeVisualizer, a four-wheeled car, a sphere that is dragged and spun, a particle effect, a
 * button, a titled label and a sound button.
 */
using System.Collections.Generic;
using AraSamples;
using UnityEngine;

public static partial class Scenes
{
    static void Samples()
    {
        MainCamera(new Vector3(0, 0, -10));

        var basics = Obj("Basics").AddComponent<Basics>();
        basics.cubeA = Obj("CubeA").transform;
        basics.cubeB = Obj("CubeB").transform;
        // CubeB starts 3 units along x from CubeA at the origin.
        basics.cubeB.position = new Vector3(3, 0, 0);

        Obj("Sequences").AddComponent<Sequences>().target = Obj("Target").transform;

        var car = Obj("Car").AddComponent<CarController>();
        car.maxMotorTorque = 400;
        car.maxSteeringAngle = 30;
        // The front axle steers and the rear one drives; Wheel's last two arguments put left
        // wheels at x -1, right ones at 1, front ones at z 1 and rear ones at -1.
        car.axleInfos = new List<AxleInfo>
        {
            new AxleInfo { leftWheel = Wheel("FrontLeft", car, -1, 1), rightWheel = Wheel("FrontRight", car, 1, 1), steering = true },
            new AxleInfo { leftWheel = Wheel("RearLeft", car, -1, -1), rightWheel = Wheel("RearRight", car, 1, -1), motor = true },
        };

        var dragger = Obj("Dragger");
        dragger.transform.position = new Vector3(2, 1, 0);
        dragger.AddComponent<SphereCollider>();
        dragger.AddComponent<ObjectDragger>();
        var rotation = dragger.AddComponent<Rotation>();
        rotation.axis = Vector3.up;
        rotation.speed = 90;

        Obj("WobblePath").AddComponent<WobblePath>();
        var normalize = Obj("NormalizeVisualizer").AddComponent<NormalizeVisualizer>();
        normalize.target = Obj("NormalizeTarget").transform;
        normalize.target.position = new Vector3(3, 0, 4);

        var effect = Obj("Effect");
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<CFX_AutoStopLoopedEffect>();
        effect.AddComponent<CFX_Demo_Translate>();

        Obj("Button").AddComponent<ButtonBehavour>();
        var title = Label("Title");
        title.text = "Samples";
        title.gameObject.AddComponent<TextSpacing>();

        // The sound button (click SoundButton SoundOnAndOff) holds SoundManager and its music.
        var sound = Obj("SoundButton");
        var manager = sound.AddComponent<SoundManager>();
        // SoundManager plays through the AudioSource on its own object, with bg as the clip it is
        // given.
        manager.audioSource = sound.AddComponent<AudioSource>();
        manager.bg = new AudioClip();
    }

    /// <summary>A wheel collider under the car at (x, 0, z), with its visual wheel as child 0.</summary>
    static WheelCollider Wheel(string name, CarController car, float x, float z)
    {
        var wheel = Obj(name, car.gameObject);
        wheel.transform.localPosition = new Vector3(x, 0, z);
        // Made right after the wheel object, the visual is its first child, index 0.
        Obj(name + "Visual", wheel);
        return wheel.AddComponent<WheelCollider>();
    }
}
