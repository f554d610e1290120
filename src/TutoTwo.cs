using UnityEngine;
using UnityEngine.SceneManagement;

public class TutoTwo : MonoBehaviour
{
    private void OnDestroy()
    {
		//游戏暂停，等到句子讲解完毕之后才正式开始
        QDGlobal.gameStart = false;
		// Cleared before loading so SampleScene3 opens with the game stopped.
		SceneManager.LoadScene("SampleScene3");
    }
}
