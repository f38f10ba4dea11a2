// Stand-in for the Unity engine, which this machine lacks: only what src/ and example/ call, and
// Engine.Frame, the engine's part of one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj)
    {
        return obj != null && !obj.destroyed;
    }

    public static void Destroy(Object obj, float t = 0)
    {
        Engine.dueDestroys.Add((obj, Time.time + t));
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        // Instantiate here gives an active clone even of an inactive original, ignores the
        // rotation, copies components shallowly and no children; Unity keeps the active state and
        // applies the rotation.
        GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
        GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        copy.transform.position = position;
        foreach (Component component in source.components.Where(c => !(c is Transform)))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return (T)(original is GameObject ? copy : (Object)copy.transform);
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new List<Component>();
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    /// <summary>
    /// Awake waits for the next Engine.Frame here, whereas Unity calls Awake during AddComponent on
    /// an active object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return (T)(object)components.Find(c => c is T);
    }

    public static GameObject FindWithTag(string tag)
    {
        return FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return FindWithTag(tag);
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

public class Transform : Component
{
    public Vector3 position;
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public class Sprite : Object { }

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }
}

public struct Quaternion
{
    public static Quaternion identity;
}

public static class Random
{
    private static System.Random random = new System.Random();

    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }
}

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class Screen
{
    public static bool fullScreen = true;
}

public static class Application
{
    public static bool quitRequested;

    public static void Quit()
    {
        quitRequested = true;
    }
}

// Kept in a text file that PLAYERPREFS can name, so that a save survives a restart.
public static class PlayerPrefs
{
    private static string filePath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
    private static Dictionary<string, string> values = File.Exists(filePath) ? File.ReadAllLines(filePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

    public static bool HasKey(string key)
    {
        return values.ContainsKey(key);
    }

    public static string GetString(string key)
    {
        return HasKey(key) ? values[key] : "";
    }

    public static int GetInt(string key)
    {
        return HasKey(key) ? int.Parse(values[key]) : 0;
    }

    public static float GetFloat(string key)
    {
        return HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : 0;
    }

    public static void SetString(string key, string value)
    {
        values[key] = value;
        // Every set rewrites the file at once here; Unity writes PlayerPrefs to disk on Save or on
        // quit.
        File.WriteAllLines(filePath, values.Select(p => p.Key + "=" + p.Value));
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString());
    }

    public static void SetFloat(string key, float value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void DeleteAll()
    {
        values.Clear();
        File.Delete(filePath);
    }
}

public static class Engine
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(Object obj, float at)> dueDestroys = new List<(Object, float)>();

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started).ToList();
        fresh.ForEach(b => b.started = true);
        fresh.ForEach(b => Send(b, "Awake"));
        fresh.ForEach(b => Send(b, "Start"));
        Behaviours().ForEach(b => Send(b, "Update"));
        foreach ((Object obj, float at) due in dueDestroys.Where(d => d.at <= Time.time).ToList())
        {
            dueDestroys.Remove(due);
            DestroyNow(due.obj);
        }
    }

    internal static void DestroyNow(Object obj)
    {
        obj.destroyed = true;
        if (obj is GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
        }
    }

    private static List<MonoBehaviour> Behaviours()
    {
        return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
    }

    private static void Send(MonoBehaviour behaviour, string message)
    {
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}
