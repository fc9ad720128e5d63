// The start: plays the engine's part. Makes the start scene's LoadPage under a Canvas, plays frames
// and reads typed lines: click PATH, show NAME, wait SECONDS. After each it prints what is open.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each command that does not throw is followed by half a second of frames, and the tree under
/// Canvas is printed either way. Print writes slash paths starting at Canvas, which GameObject.Find
/// accepts, so a printed line can be typed back after click. The show command goes through
/// UIManagerFramework, so pages open as the game opens them.
/// </summary>
static class Program
{
    static void Main()
    {
        // The Canvas is made first as a root object, so the Canvas lookups in Print and
        // UIManagerFramework.ShowUI find this one.
        Object.Instantiate(Resources.Load<GameObject>("LoadPage"), new GameObject("Canvas").transform);
        Play(0.5f);
        Print();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Splitting in two keeps spaces inside the argument; a command given no argument
            // throws at word[1] and is reported below.
            string[] word = line.Trim().Split(' ', 2);
            try
            {
                if (word[0] == "click") Click(word[1]);
                else if (word[0] == "show") SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(Enum.Parse<UIName>(word[1]));
                else if (word[0] == "wait") Play(float.Parse(word[1]));
                else Console.WriteLine("commands: click PATH, show NAME, wait SECONDS");
                Play(0.5f);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Print();
        }
    }

    static void Click(string path)
    {
        Button button = GameObject.Find(path)?.GetComponent<Button>();
        // Find only sees active objects, so a hidden button also lands here; a disabled one is
        // what Print marks (off).
        if (button == null || !button.enabled) Console.WriteLine("no active button at " + path);
        else button.onClick.Invoke();
    }

    // Frames of 1/30 s; game time runs by Time.timeScale.
    static void Play(float seconds)
    {
        // A part frame is rounded up: 0.5 s gives 15 frames, 1.01 s gives 31.
        for (int i = 0; i < seconds * 30; i++) Engine.Frame(1 / 30f);
    }

    static void Print()
    {
        // Reading Instance makes the ATSDKManager object if none exists yet.
        ATSDKManager ads = SingletonMonoManager<ATSDKManager>.Instance;
        Console.WriteLine($"-- scene {SceneManager.GetActiveScene().name} | ads {(ads.IsInit ? "ready" : "off")}"
            + $"{(ads.IsInterstitialShowing ? ", interstitial on screen" : "")} | analytics group {TDAAManager.Group ?? "-"} | time scale {Time.timeScale}");
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null) Print(canvas.transform, "Canvas");
    }

    static void Print(Transform t, string path)
    {
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Button button = t.GetComponent<Button>();
        Console.WriteLine(path + (text != null ? $" \"{text.text}\"" : "") + (image != null && image.fillAmount < 1 ? $" fill {image.fillAmount:0.##}" : "")
            + (button != null && !button.enabled ? " (off)" : "") + (text?.color.a < 1 || image?.color.a < 1 ? " (faded)" : ""));
        foreach (Transform child in t.Cast<Transform>().Where(c => c.gameObject.activeSelf)) Print(child, path + "/" + child.name);
    }
}
