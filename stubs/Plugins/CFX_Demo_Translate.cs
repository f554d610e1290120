// Stand-in for Cartoon FX's demo movement script: src only switches it off, so it does nothing here.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour { }
