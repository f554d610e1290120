/*
 * Builds a tutorial snake of SnakeSize segments in Start, then paints all children with mat and
 * turns off the mesh colliders of every child after the first.
 */
using System.Collections.Generic;
using UnityEngine;
//一个游戏的介绍

public class Tutorial : MonoBehaviour
{
	//提示的小球
	public Material mat;
	//该条蛇的大小、
	public int SnakeSize;
	//蛇的身体prefab
	public GameObject PartBodyPrefab;
	//用来实现吞噬效果
	public List<Transform> SnakeParts = new List<Transform>();

	void Start()
	{
		//按蛇的大小生成身体
		for (int i = 0; i < SnakeSize - 1; i++) AddNewPart();
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<Renderer>().material = mat;
		}
		for (int i = 1; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	//添加一节新的身体
	public void AddNewPart()
	{
		// SnakeParts must already hold a starting Transform; with SnakeSize 4, three parts are
		// added, each copying the last part's position and rotation.
		Transform PartBody = Instantiate(PartBodyPrefab, SnakeParts[SnakeParts.Count - 1].position, SnakeParts[SnakeParts.Count - 1].rotation).transform;
		PartBody.SetParent(transform);
		//把实例化的身体存储
		SnakeParts.Add(PartBody);
		//给实例化的身体赋值大小
		PartBody.transform.localScale = new Vector3(0.24f, 0.24f, 0.24f);
		//给每一个实例化的身体赋值材料
		PartBody.gameObject.GetComponent<Renderer>().material = transform.GetChild(0).gameObject.GetComponent<Renderer>().material;
	}
}
