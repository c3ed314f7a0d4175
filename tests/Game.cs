using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the market scene as the program does and plays commands on it.
/// </summary>
public static class Game
{
    public static readonly string SavePath = Path.Combine(Path.GetTempPath(), "market-test-save.json");

    public static void Start(bool keepSave = false)
    {
        Engine.Clear();
        Environment.SetEnvironmentVariable("MARKET_SAVE", SavePath);
        if (!keepSave)
            File.Delete(SavePath);
        UnityEngine.Random.InitState(1);
        MarketScene.Build();
        Engine.Frame();
        Engine.Frame();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Equal("", Program.Execute(command));
    }

    public static string Text(string name) => MarketScene.Find(name).GetComponent<TextMeshProUGUI>().text;

    public static T Get<T>(string name) => MarketScene.Find(name).GetComponent<T>();

    public static bool Shown(string name) => MarketScene.Find(name).activeInHierarchy;

    public static buyer[] Buyers => UnityEngine.Object.FindObjectsOfType<buyer>();

    /// <summary>
    /// The first buyer, once he has started; no more buyers come after him.
    /// </summary>
    public static buyer FirstBuyer()
    {
        WaitUntil(() => Buyers.Length == 1, 25);
        Engine.Frame();
        Get<BuyerSpawner>("BuyerSpawner").StopSpawning();
        return Buyers[0];
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given seconds.
    /// </summary>
    public static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.Step && !condition(); i++)
            Engine.Frame();
        Assert.True(condition(), "the awaited state did not come");
    }
}
