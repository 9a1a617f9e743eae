/*
 * Base for comic panels; each calls onFinish when its animation ends.
 */
using System;
using UnityEngine;

public abstract class ComicScreenController : MonoBehaviour {
    public abstract void Show(Action onFinish = null);
    public abstract void Hide(Action onFinish = null);
}
