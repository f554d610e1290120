using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ball game's canvas. GameManager runs the match clock once startGame is set; the canvas
/// shows the clock text that GameManager writes.
/// </summary>
public class CanvasScript : MonoBehaviour
{
    public bool startGame;
    public Text timerText;

    void Update()
    {
        timerText.text = GameManager.timer;
    }

    // The start button.
    public void StartGame()
    {
        startGame = true;
        FindObjectOfType<GameManager>().FirstStep();
    }
}
