using UnityEngine;
using UnityEngine.SceneManagement;

public class TutoTwo : MonoBehaviour
{
    private void OnDestroy()
    {
		// Leaving the scene or quitting destroys it too; only its clearing starts SampleScene3.
		if (!gameObject.scene.isLoaded) return;
		//游戏暂停，等到句子讲解完毕之后才正式开始
        QDGlobal.gameStart = false;
		// Cleared before loading so SampleScene3 opens with the game stopped.
		SceneManager.LoadScene("SampleScene3");
    }
}
