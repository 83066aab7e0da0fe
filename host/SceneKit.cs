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
