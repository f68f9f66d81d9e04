// The touch screen, the keys and the display of the player, as typed commands (see Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Commands
{
    readonly TextWriter output;
    Vector2 touchPos;

    public bool Quit { get; private set; }

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Runs one command; returns the seconds to wait before the next one.</summary>
    public float Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return 0;
        try {
            switch (words[0]) {
            case "click": {
                string path = string.Join(" ", words.Skip(1));   // the rest of the line: a path may hold spaces
                GameObject go = Find(path);
                if (go != null && !UICamera.Click(go)) output.WriteLine("takes no touch: " + path);
                break;
            }
            case "press": {
                GameObject go = Find(string.Join(" ", words.Skip(1).Take(words.Length - 3)));   // a path may hold spaces; X Y end the line
                touchPos = new Vector2(float.Parse(words[words.Length - 2]), float.Parse(words[words.Length - 1]));
                PlayerLoop.Touch(TouchPhase.Began, touchPos);
                PlayerLoop.Frame();     // the finger is down in Input when NGUI sends the press, as in Unity's frame
                if (go != null) UICamera.Press(go, touchPos);
                break;
            }
            case "move":
                touchPos = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                UICamera.Drag(touchPos);
                PlayerLoop.Touch(TouchPhase.Moved, touchPos);
                break;
            case "release":
                UICamera.Release(touchPos);
                PlayerLoop.Touch(TouchPhase.Ended, touchPos);
                break;
            case "type": {
                UIInput input = null;
                int pathWords = words.Length;   // a path may hold spaces: the most words after "type" that name an input, the text the rest
                while (input == null && --pathWords >= 1) {
                    GameObject go = Find(string.Join(" ", words.Skip(1).Take(pathWords)), false);
                    input = go == null ? null : ExistingComponent<UIInput>(go);
                }
                if (input == null) { output.WriteLine("no input at " + words[1]); break; }
                input.value = string.Join(" ", words.Skip(1 + pathWords));
                break;
            }
            case "key":
                PlayerLoop.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "pause":     // the app goes to the background and comes back
                PlayerLoop.Pause(true);
                PlayerLoop.Pause(false);
                break;
            case "wait":
                return float.Parse(words[1]);
            case "screen":
                Screen();
                break;
            case "quit":
                Quit = true;
                break;
            default:
                output.WriteLine("commands: click PATH | press PATH X Y | move X Y | release | type PATH TEXT | key NAME | pause | wait SECONDS | screen | quit");
                break;
            }
        } catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
            output.WriteLine("bad command: " + line);
        }
        return 0;
    }

    /// <summary>The object at PATH: a full path from a scene root, or the one active object whose path ends with it
    /// (PATH#N: the N-th of several, in the order `screen` lists them).</summary>
    public GameObject Find(string path, bool report = true)
    {
        var all = new List<Transform>();
        foreach (GameObject root in PlayerLoop.RootObjects) Collect(root.transform, all);
        int hashIndex = path.LastIndexOf('#'), nth;
        if (hashIndex > 0 && int.TryParse(path.Substring(hashIndex + 1), out nth)) {
            string end = "/" + path.Substring(0, hashIndex);
            var several = all.Where(t => t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith(end)).ToList();
            if (nth >= 1 && nth <= several.Count) return several[nth - 1].gameObject;
        }
        Transform exact = all.FirstOrDefault(t => PathOf(t) == path);
        if (exact != null) return exact.gameObject;
        var matches = all.Where(t => t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith("/" + path)).ToList();
        if (matches.Count == 1) return matches[0].gameObject;
        if (report) output.WriteLine(matches.Count == 0 ? "no object " + path : "several objects end with " + path + ": " + string.Join(", ", matches.Select(PathOf)));
        return null;
    }

    /// <summary>The active panels (UIMgr's panels and sub-panels, in order) with their visible labels, sprites and clickable paths.</summary>
    public void Screen()
    {
        var panels = new List<PanelBase>();
        foreach (UIRoot root in UIRoot.list)        // the scene's own panels, then UIMgr's
            foreach (Transform child in root.transform)
                panels.AddRange(child.GetComponents<PanelBase>().Where(p => p.gameObject.activeInHierarchy));
        if (UIMgr.Instance != null) {
            foreach (string field in new[] { "panelList", "subPanelList" }) {
                var list = typeof(UIMgr).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UIMgr.Instance) as List<PanelBase>;
                if (list != null) {
                    panels.RemoveAll(list.Contains);
                    panels.AddRange(list.Where(p => p != null && p.gameObject.activeInHierarchy));
                }
            }
        }
        output.WriteLine("== " + Application.loadedLevelName);
        foreach (PanelBase panel in panels) {
            output.WriteLine("[" + panel.type + "] " + PathOf(panel.transform));
            Show(panel.transform, panel.transform, panels);
        }
    }

    /// <summary>An object's labels, sprites and clickable paths, then its children's (a panel listed on its own is shown there).</summary>
    void Show(Transform t, Transform panel, List<PanelBase> panels)
    {
        if (!t.gameObject.activeInHierarchy) return;
        string path = PathOf(t).Substring(PathOf(panel).Length).TrimStart('/');
        if (t != panel && panels.Contains(ExistingComponent<PanelBase>(t.gameObject))) return;
        UILabel label = ExistingComponent<UILabel>(t.gameObject);
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) output.WriteLine("  label  " + path + ": " + label.text.Replace("\n", "\\n"));
        UISprite sprite = ExistingComponent<UISprite>(t.gameObject);
        if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) output.WriteLine("  sprite " + path + ": " + sprite.spriteName);
        if (t != panel && Clickable(t.gameObject)) {
            ButtonBase button = ExistingComponent<ButtonBase>(t.gameObject);   // a game button that ignores clicks shows greyed
            output.WriteLine("  button " + PathOf(t) + (button != null && !(button.enabled && button.isActive) ? " (inactive)" : ""));
        }
        foreach (Transform child in t) Show(child, panel, panels);
    }

    static bool Clickable(GameObject go)
    {
        if (!UICamera.Touchable(go)) return false;
        UIEventListener listener = ExistingComponent<UIEventListener>(go);
        if (listener != null && (listener.onClick != null || listener.onPress != null)) return true;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
            if (mb is PanelBase || mb is UIEventListener) continue;
            if (mb.GetType().GetMethod("OnClick", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null) return true;
        }
        return false;
    }

    /// <summary>The object's T, without the placeholder rule that adds a missing one.</summary>
    static T ExistingComponent<T>(GameObject go) where T : Component
    {
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }

    static void Collect(Transform t, List<Transform> all)
    {
        all.Add(t);
        foreach (Transform child in t) Collect(child, all);
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
