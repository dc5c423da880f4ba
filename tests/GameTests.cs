using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game and the stand-in keep static state, so the tests run one at a time, each from a freshly
/// loaded level.
/// </summary>
public class GameTests
{
    static readonly Dictionary<string, int> weights = new Dictionary<string, int> { ["NormalPack"] = 1, ["Fragil"] = 3, ["EncomendaSeca"] = 7, ["Urgente"] = 10 };

    static GameTests()
    {
        Engine.AddLevel("Hud", () =>
        {
            new GameObject("SliderTolerancia").AddComponent<Slider>();
            new GameObject("Day").AddComponent<Text>();
        });
    }

    [Fact]
    public void EachTypeMovesTheToleranceByItsWeight()
    {
        Engine.LoadLevel("Hud");
        GameManager.toleranceBar = 50;
        GameManager.Start();
        Slider bar = GameObject.Find("SliderTolerancia").GetComponent<Slider>();
        Assert.Equal("Dia: " + GameManager.days, GameObject.Find("Day").GetComponent<Text>().text);
        foreach ((string type, int weight) in weights)
        {
            GameManager.VerifyTolerance(true, type);
            Assert.Equal(50 + weight, bar.value);
            GameManager.VerifyTolerance(false, type);
            Assert.Equal(50, bar.value);
        }
        GameManager.VerifyTolerance(true, "Carta");
        GameManager.VerifyTolerance(false, "Carta");
        Assert.Equal(50, bar.value);
    }
}
