// Stand-in for NGUI, the third-party widget library that no package registry serves: the widget
// members that this game calls, holding their values. Nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f);
    public float finalAlpha = 1f;
    public int width = 100;
    public int height = 100;

    /// <summary>
    /// The widget's alpha is its colour's.
    /// </summary>
    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate eventDelegate in list.ToArray())
        {
            eventDelegate.callback();
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    /// <summary>
    /// The list whose value just changed.
    /// </summary>
    public static UIPopupList current;
    public string value;
}

public class UIInput : MonoBehaviour
{
    /// <summary>
    /// The input whose value just changed.
    /// </summary>
    public static UIInput current;
    public string value;
}

/// <summary>
/// A blank placeholder font asset.
/// </summary>
public class UIFont : Object
{
}
