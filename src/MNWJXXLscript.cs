using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu references that Service updates: the coin text and the fifth game's lock.
/// </summary>
public class MNWJXXLscript : MonoBehaviour
{
    public Text CoinShowText;
    public GameObject Game5Lock;
}
