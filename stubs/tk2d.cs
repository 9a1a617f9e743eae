// Stand-in for 2D Toolkit (asset-store code, not available): only the base class the game's code derives from.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour { }
