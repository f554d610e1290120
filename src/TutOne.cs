/*
 * When destroyed, fades each child of player to transparent over 0.5 seconds with DOTween and
 * resets arrow to a fixed position.
 */
using UnityEngine;
using DG.Tweening;

public class TutOne : MonoBehaviour
{
	//箭头
	public GameObject arrow;
	//玩家
	public GameObject player;

    private void OnDestroy()
    {
		//玩家蛇消失
        for (int i = 0; i < player.transform.childCount; i++)
        {
			player.transform.GetChild(i).GetComponent<Renderer>().material.DOFade(0, 0.5f);
		}
		//箭头返回最原始的位置
		arrow.transform.position = new Vector3(-56.6f, 18.7f, 125);
    }
}
