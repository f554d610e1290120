using UnityEngine;

/// <summary>
/// Sits on a snake root: its score and colour. Clearing a piece grows it.
/// </summary>
public class SnakeController : MonoBehaviour
{
    [System.Serializable]
    public class SnakeMat
    {
        // The colour that the snake paints the pieces it clears.
        public Color col;
    }

    public int Score;
    public SnakeMat Mat = new SnakeMat();

    /// <summary>
    /// n growth steps: the player's snake through PathExample, an Ai-tagged one by a longer trail
    /// and one more part, as AiBehaviour's K key does.
    /// </summary>
    public void Grow(int n)
    {
        for (int i = 0; i < n; i++)
        {
            if (gameObject.tag == "Ai")
            {
                GetComponent<PathExample>().pathLength = GetComponent<PathExample>().pathLength + 6;
                GetComponent<AiBehaviour>().AddNewPart();
            }
            else
            {
                GetComponent<PathExample>().ResizeTheSnakeNodes();
            }
        }
    }
}
