using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The scene objects the task scripts look up, for tasks the host's levels do not hold.</summary>
static class TaskScene
{
    static int objectives;

    /// <summary>A controller with one level of n finish points; its Start never runs, so each
    /// TaskComplete only shows the next point and lowers GameManager's objective count.</summary>
    public static VALVOBEX_GameController Controller(int n = 10)
    {
        GameObject go = Obj("GameController", false);
        VALVOBEX_GameController gc = go.AddComponent<VALVOBEX_GameController>();
        gc.enabled = false;
        gc.rewardedVideoBox = Obj("RewardedVideoBox", false);
        gc.rewardedVideoBox.AddComponent<RewardedVideo>();
        gc.interiorObjectText = Obj("InteriorObjectText", false);
        gc.interiorObjectText.AddComponent<Text>();
        Level_Data level = new Level_Data();
        level.Objectives = new Level_Objective[n];
        for (int i = 0; i < n; i++)
        {
            level.Objectives[i] = new Level_Objective();
            level.Objectives[i].FinishPoint = Obj("Finish_" + i, false);
        }
        gc.Levels = new Level_Data[] { level };
        Set(gc, "Current", 1);
        GameManager.Instance.Objectives = objectives = n;
        go.SetActive(true);
        return gc;
    }

    /// <summary>TaskComplete calls since Controller() built the level.</summary>
    public static int Reported
    {
        get { return objectives - GameManager.Instance.Objectives; }
    }

    public static void Fader()
    {
        GameObject go = Obj("Fader");
        go.AddComponent<Fader>().fadeGroup = go.AddComponent<CanvasGroup>();
    }

    public static GameObject Obj(string name, bool active = true, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    public static GameObject At(string name, float x, float y, float z, string tag = null)
    {
        GameObject go = Obj(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Box(GameObject go, float size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        go.AddComponent<MeshRenderer>();
        return go;
    }

    public static GameObject[] Children(GameObject parent, string name, int count, bool active)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            children[i] = Obj(name + "_" + i, active, parent);
        }
        return children;
    }

    /// <summary>Fills a [SerializeField] private field, as the inspector does.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>The object of this name under root, active or not.</summary>
    public static GameObject Child(GameObject root, string name)
    {
        if (root.name == name)
        {
            return root;
        }
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject found = Child(root.transform.GetChild(i).gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>An animator parameter (the engine stand-in has SetBool but not GetBool).</summary>
    public static bool AnimatorBool(Animator animator, string name)
    {
        Dictionary<string, bool> bools = (Dictionary<string, bool>)typeof(Animator).GetField("bools", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(animator);
        bool value;
        return bools.TryGetValue(name, out value) && value;
    }

    public static void Click(GameObject button)
    {
        button.GetComponent<Button>().onClick.Invoke();
    }
}
