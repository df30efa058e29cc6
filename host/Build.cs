using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: plain objects, texts, buttons, triggers and the
/// inspector's way of filling private serialized fields.
/// </summary>
static class Build
{
    /// <summary>
    /// A new object under parent. An inactive one is switched off before anything is added, so
    /// Awake and OnEnable wait until the game turns it on.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (!active)
        {
            go.SetActive(false);
        }
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static GameObject At(string name, Transform parent, float x, float y, float z, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    public static Text Label(string name, Transform parent, string text, bool active = true)
    {
        Text label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        return Btn(name, parent, true, onClick);
    }

    public static Button Btn(string name, Transform parent, bool active, params UnityAction[] onClick)
    {
        Button button = Obj(name, parent, active).AddComponent<Button>();
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    /// <summary>
    /// A visible trigger box (a finish point the player drives into).
    /// </summary>
    public static void Trigger(GameObject go, float size)
    {
        go.AddComponent<MeshRenderer>();
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(size, size, size);
    }

    public static LevelStats Stats(GameObject level, float distance, float height, string instructions)
    {
        LevelStats stats = level.AddComponent<LevelStats>();
        stats.distance = distance;
        stats.height = height;
        stats.level_Instructions = instructions;
        return stats;
    }

    /// <summary>
    /// Fills a [SerializeField] private field, as the inspector does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
