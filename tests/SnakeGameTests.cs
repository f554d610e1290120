using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class SnakeGameTests
{
    readonly ITestOutputHelper o;
    public SnakeGameTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Scratch()
    {
        Host.Load("Tutorial");
        Host.Do("stick 1 1", "run 0.5", "stick 1 -1", "run 0.5", "stick -1 -1", "run 0.5", "stick -1 1", "run 0.5");
        var snake = GameObject.Find("Snake").transform;
        for (int i = 0; i < snake.childCount; i++) o.WriteLine(snake.GetChild(i).name + " " + snake.GetChild(i).position + " " + snake.GetChild(i).forward);
        Host.Do("touch \"Node 1\" \"Node 9\"");
        var mesh = GameObject.Find("Mesh").GetComponent<MeshFilter>().sharedMesh;
        o.WriteLine(string.Join(" ", mesh.vertices.Select(v => v.ToString())));
        o.WriteLine(string.Join(" ", mesh.triangles));
    }
}
