using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scene on a save file of its own and reads what the player sees.
public abstract class Play : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter printed = new StringWriter();
    private Scene scene;

    protected Play()
    {
        Console.SetOut(printed);
        PlayerPrefs.Open(SaveFile);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Advertisement.result = ShowResult.Finished;
        Advertisement.ready = true;
        Directory.Delete(folder, true);
    }

    private string SaveFile
    {
        get { return Path.Combine(folder, "save.txt"); }
    }

    // What the stand-ins printed: sounds, shares, URLs, clipboard, scenes.
    protected string Printed
    {
        get { return printed.ToString(); }
    }

    // A saved game at the stage with these items in its slots; more keys may be set before Begin.
    protected static void Save(int stage, params int[] items)
    {
        PlayerPrefs.SetInt("StageProgress", stage);
        PlayerPrefsX.SetIntArray("ItemHave", items.Concat(new int[5 - items.Length]).ToArray());
    }

    // Starts the scene on the save and runs its first frames.
    protected string Begin()
    {
        PlayerPrefs.Save();
        scene = new Scene(SaveFile);
        return scene.Start();
    }

    protected string Run(params string[] commands)
    {
        string shown = string.Concat(commands.Select(scene.Run));
        Assert.DoesNotContain("cannot run", shown);
        return shown;
    }

    // A tap with no frame run after it.
    protected void Tap(string command)
    {
        Assert.Null(scene.Do(command));
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    protected static string[] Times(int count, string command)
    {
        return Enumerable.Repeat(command, count).ToArray();
    }

    // Presses each lock key as often as the digit it must show.
    protected static string[] Code(int firstKey, params int[] digits)
    {
        return digits.SelectMany((digit, i) => Times(digit, "GameManager.PushNumberKey " + (firstKey + i))).ToArray();
    }

    // A name without its script's stands for one of GameManager's objects.
    private GameObject Find(string name)
    {
        return scene.Find(name.Contains('.') ? name : "GameManager." + name);
    }

    protected bool Shown(string name)
    {
        return Find(name).activeSelf;
    }

    protected string Sprite(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name.Replace("GameManager.", "");
    }

    protected TextMeshProUGUI Text(string name)
    {
        return Find(name).GetComponent<TextMeshProUGUI>();
    }

    protected Button EventButton
    {
        get { return Find("EventDatabase.button").GetComponent<Button>(); }
    }

    protected string Story
    {
        get { return Text("EventDatabase.text").text; }
    }

    protected string Saved(string key)
    {
        return File.ReadLines(SaveFile).Select(line => line.Split('\t')).Single(pair => pair[0] == key)[1];
    }
}
