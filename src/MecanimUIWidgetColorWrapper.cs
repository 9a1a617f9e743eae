using UnityEngine;


/// <summary>
/// Copies Color onto the widget every frame, so an Animator can drive the colour through this
/// field.
/// </summary>
public class MecanimUIWidgetColorWrapper : MonoBehaviour
{

    private UIWidget widget;
    public Color Color;

    // Use this for initialization
    void Awake()
    {
        // Needs a UIWidget on the same object, or Update throws.
        widget = GetComponent<UIWidget>();
    }

    // Update is called once per frame
    void Update()
    {
        widget.color = Color;
    }
}
