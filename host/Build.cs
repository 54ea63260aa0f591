using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers that make scene objects the way a scene file would hold them.
/// </summary>
public static class Build
{
    public static GameObject Object(string name, Transform parent, Vector3 position, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    public static GameObject Block(string name, Transform parent, Vector3 position, string tag, bool trigger = false)
    {
        GameObject go = Object(name, parent, position, true, tag);
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    public static GameObject UI(string name, Transform parent, bool active = true)
    {
        GameObject go = Object(name, parent, Vector3.zero, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    public static Text Text(string name, Transform parent, string text, bool active = true)
    {
        Text t = UI(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static GameObject Button(string name, Transform parent, bool active, UnityAction onClick)
    {
        GameObject go = UI(name, parent, active);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// Fills each public field of the component that is still empty with a plain object named after
    /// the field, made under parent; the objects named in hidden start inactive.
    /// </summary>
    public static void Fill(Component component, Transform parent, params string[] hidden)
    {
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(component) != null) continue;
            bool active = Array.IndexOf(hidden, f.Name) < 0;
            Type t = f.FieldType;
            object value = null;
            if (t == typeof(GameObject)) value = UI(f.Name, parent, active);
            else if (t == typeof(Transform)) value = Object(f.Name, parent, Vector3.zero, active).transform;
            else if (t == typeof(RectTransform)) value = UI(f.Name, parent, active).transform;
            else if (typeof(Component).IsAssignableFrom(t)) value = UI(f.Name, parent, active).AddComponent(t);
            else if (t == typeof(AudioClip) || t == typeof(Sprite) || t == typeof(Material))
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = f.Name;
                value = asset;
            }
            if (value != null) f.SetValue(component, value);
        }
    }
}
