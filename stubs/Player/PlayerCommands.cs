// Stand-in for the Unity player on a phone, written for this project: the commands a person gives the
// game (touches, the back key, time passing) and what the screen shows. The tests use the same calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class PlayerCommands
{
    /// <summary>show | click PATH | press PATH | release [PATH] | drag PATH DX DY | wait SECONDS |
    /// key escape. Each command but show and wait is followed by one frame, and by one more when that
    /// frame loaded a scene, so the new scene has started. Returns what to print.</summary>
    public static string Execute(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "show": return Show();
                case "wait": EngineLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return "";
                case "key":
                    if (w[1] != "escape") return "unknown key " + w[1] + "\n";
                    Input.PressKey(KeyCode.Escape);
                    break;
                case "click": UICamera.TouchClick(Find(w[1])); break;
                case "press": UICamera.TouchPress(Find(w[1])); break;
                case "release": UICamera.TouchRelease(w.Length > 1 ? Held(w[1]) : null); break;
                case "drag":
                    var delta = new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
                    GameObject go = Find(w[1]);
                    if (UICamera.Held(go) == null) UICamera.TouchPress(go);
                    UICamera.TouchDrag(go, delta);
                    break;
                default: return "unknown command " + w[0] + "\n";
            }
            int scenes = EngineLoop.ScenesLoaded;
            EngineLoop.Frame();
            if (EngineLoop.ScenesLoaded != scenes) EngineLoop.Frame();
            return "";
        }
        catch (ArgumentException e) { return e.Message + "\n"; }
        catch (FormatException) { return "not a number: " + line.Trim() + "\n"; }
        catch (IndexOutOfRangeException) { return "missing argument: " + line.Trim() + "\n"; }
    }

    /// <summary>The active object at PATH: names joined by '/' (the end of an object's path), or one unique name.</summary>
    public static GameObject Find(string path)
    {
        var found = new List<GameObject>();
        foreach (GameObject root in EngineLoop.Roots.ToArray())
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
                if (PathOf(t).EndsWith("/" + path) || PathOf(t) == path) found.Add(t.gameObject);
        if (found.Count == 0) throw new ArgumentException("no active object " + path);
        if (found.Count > 1)
            throw new ArgumentException(path + " is ambiguous: " + string.Join(", ", found.ConvertAll(g => PathOf(g.transform))));
        return found[0];
    }

    /// <summary>The held object at PATH, active or not any more.</summary>
    static GameObject Held(string path)
    {
        foreach (GameObject root in EngineLoop.Roots.ToArray())
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                if ((PathOf(t).EndsWith("/" + path) || PathOf(t) == path) && UICamera.Held(t.gameObject) != null) return t.gameObject;
        throw new ArgumentException("no finger on " + path);
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    /// <summary>Every active UI object in tree order: label text, sprite name and width, fill, slider
    /// value, and buttons that are disabled.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in EngineLoop.Roots.ToArray()) Show(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy || go.GetComponentInChildren<UIWidget>() == null && go.GetComponentInChildren<UIButton>() == null) return;
        sb.Append(' ', depth * 2).Append(go.name);
        var label = go.GetComponent<UILabel>();
        if (label != null) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        var sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            sb.Append(" sprite=").Append(sprite.spriteName).Append(" w=").Append(sprite.width);
            if (sprite.fillAmount < 1f) sb.Append(" fill=").Append(sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        var slider = go.GetComponent<UISlider>();
        if (slider != null) sb.Append(" value=").Append(slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        var button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled) sb.Append(" [disabled]");
        sb.Append('\n');
        foreach (Transform child in t) Show(child, depth + 1, sb);
    }
}
