using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a user would, through its commands and frames.</summary>
static class Play
{
    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Command(command);
    }

    /// <summary>The host freshly started, then the given scene loaded.</summary>
    public static void Scene(string name)
    {
        Host.Start();
        SceneManager.LoadScene(name);
        Engine.Frame();
    }

    /// <summary>A match with these styles in slots A to D, run until the controls are live.</summary>
    public static void Match(Ship.Style a, Ship.Style b, Ship.Style c = Ship.Style.None, Ship.Style d = Ship.Style.None)
    {
        Host.Start();
        App.styleA = a;
        App.styleB = b;
        App.styleC = c;
        App.styleD = d;
        SceneManager.LoadScene("Game");
        Host.Wait(3.4f);
    }

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T[] All<T>() => UnityEngine.Object.FindObjectsOfType<T>();

    public static string[] Playing() => All<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();

    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject go = All<Transform>().Select(t => t.gameObject).First(g => g.name == names[0] && g.transform.parent == null);
        foreach (string name in names.Skip(1))
            go = com.draritec.lib.GameObjectExtensions.FindChild(go, name);
        return go;
    }
}
