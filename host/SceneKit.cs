using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: objects made in code with the names, parents and components the
/// scripts look for. Art is a blank placeholder.
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>A blank placeholder sprite for art the scripts swap or compare.</summary>
    public static Sprite Blank(string name)
    {
        var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero, 100);
        s.name = name;
        return s;
    }

    /// <summary>
    /// The chip row (Scroller) with its front and faded back rows and the carousel's speeds. The whole row (up to
    /// 12 chips, 3000 canvas units) lies inside the press band Scroller.CheckInput takes (0.32 to 0.64 of the
    /// width, the bottom 13%), so a tap on any chip is a press on the row.
    /// </summary>
    public static Scroller ChipRow(GameObject parent)
    {
        var scroller = Add<Scroller>("Scroller", parent);
        scroller.transform.position = new Vector3(Screen.width * 0.48f, 120, 0);
        scroller.transform.localScale = Vector3.one * (Screen.width / 10000f);
        scroller.objectToScroll = Add<RectTransform>("Content", scroller.gameObject);
        scroller.backgroundObjectToScroll = Add<RectTransform>("Background", scroller.gameObject);
        scroller.SPEED = 10;
        scroller.MAX_SPEED = 100;
        scroller.REDUCING_SPEED = 0.9f;
        scroller.MINIMUM_REQUIRE_SPEED_TO_REDUCE_SPEED = 1;
        scroller.DISTANCE_FROM_MIDDLE_TO_SCALE = 250 * scroller.transform.localScale.x;
        scroller.MAX_SCALE = 1.4f;
        scroller.CENTER_MOVE_SPEED = 1;
        scroller.backgroundChipsColor = new Color(1, 1, 1, 0.5f);
        return scroller;
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Button Button(string name, GameObject parent, Action onClick = null)
    {
        var b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        if (onClick != null)
            b.onClick.AddListener(() => onClick());
        return b;
    }

    public static InputField Input(string name, GameObject parent)
    {
        var f = Add<InputField>(name, parent);
        f.textComponent = Label("Text", f.gameObject);
        return f;
    }
}
