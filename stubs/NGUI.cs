// Stand-in for the NGUI UI kit (asset-store code, not available): a small working replacement written for this project; only the members the game's code calls.
// Widgets keep their values, tweens run over frames and then call onFinished, and the host clicks buttons through UIButton.Click.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width;

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }
}

public class UILabel : UIWidget
{
    public string text;

    // The kit lays the text out here; there is no layout to redo in the stand-in.
    public void ProcessText() { }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UI2DSprite : UIWidget { }

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Host-facing: whether a click would reach onClick, and the click itself.
    public bool canClick => enabled && isEnabled && gameObject.activeInHierarchy;

    public void Click()
    {
        if (canClick) EventDelegate.Execute(onClick);
    }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

// Serializable as the kit's is, so a copied prefab's delegates point at the copy's scripts.
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    Callback callback;
    MonoBehaviour target;
    string methodName;

    public EventDelegate(Callback call) { callback = call; }

    // Host-facing: a method of a script by name, as a scene holds a button's handler.
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (callback != null) callback();
        else if (target) Engine.Call(target, methodName);
    }

    // Runs a copy of the list, so a callback may clear, add to or replace the list meanwhile.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray())
            if (d != null) d.Execute();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    int direction = 1;

    public void AddOnFinished(EventDelegate.Callback callback) { onFinished.Add(new EventDelegate(callback)); }
    public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        enabled = true;
    }

    void Update()
    {
        float end = direction > 0 ? 1f : 0f;
        tweenFactor = duration > 0f ? tweenFactor + direction * Time.deltaTime / duration : end;
        if (direction > 0 ? tweenFactor < 1f : tweenFactor > 0f)
        {
            Apply(tweenFactor);
            return;
        }
        tweenFactor = end;
        Apply(tweenFactor);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void Apply(float factor);
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to = 1f;

    // Sets the alpha of the UIWidget on this object, or else of its UIPanel.
    protected override void Apply(float factor)
    {
        var alpha = Mathf.Lerp(from, to, factor);
        var w = GetComponent<UIWidget>();
        if (w != null) w.alpha = alpha;
        else if (GetComponent<UIPanel>() != null) GetComponent<UIPanel>().alpha = alpha;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Apply(float factor)
    {
        var w = GetComponent<UIWidget>();
        if (w == null) return;
        w.color = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor),
            Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor));
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenWidth : UITweener
{
    public int from;
    public int to;

    protected override void Apply(float factor)
    {
        var w = GetComponent<UIWidget>();
        if (w != null) w.width = (int)System.Math.Round(Mathf.Lerp(from, to, factor));
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    // A copy of the prefab under the parent, at the parent's origin, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab, parent.transform);
        go.transform.localPosition = new Vector3(0f, 0f, 0f);
        return go;
    }
}
