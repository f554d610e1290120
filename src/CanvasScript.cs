using UnityEngine;

/// <summary>
/// The ball game's canvas. GameManager runs the match clock once startGame is set.
/// </summary>
public class CanvasScript : MonoBehaviour
{
    public bool startGame;

    // The start button.
    public void StartGame()
    {
        startGame = true;
        FindObjectOfType<GameManager>().FirstStep();
    }
}
