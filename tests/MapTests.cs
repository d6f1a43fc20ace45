/*
 * Checks the Map scene by driving Engine.Frame from a fresh setup and reading GUI.color's alpha
 * after frames: choosing a city, the fade as a scene opens, and the two test buttons.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared, so no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests
{
    public MapTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Program.Setup();
    }

    [Fact]
    public void SelectingACityGlidesThereWhileTheScreenDarkensAndOpensIt()
    {
        // This is cleared so the check below can only pass if selecting Odense stores it.
        PlayerPrefs.SetString("LoadCity", "");
        Frames(80);
        GameObject.Find("Odense").SendMessage("OnMouseDown");
        var alphas = new List<float>();
        for (int i = 0; i < 300 && Engine.ActiveScene == "Map"; i++)
        {
            Engine.Frame();
            alphas.Add(GUI.color.a);
        }

        Assert.Equal("CityScene", Engine.ActiveScene);
        Assert.Equal("Odense", PlayerPrefs.GetString("LoadCity"));
        // The alpha must rise from the first frame after the click to the last, and already be
        // above zero in that first frame.
        Assert.True(alphas[^1] > alphas[0] && alphas[0] > 0, string.Join(" ", alphas));
    }

    [Fact]
    public void ASceneFadesIn()
    {
        Engine.Frame();
        float first = GUI.color.a;
        Frames(30);
        float later = GUI.color.a;
        Frames(60);

        Assert.InRange(first, 0.9f, 1f);
        Assert.InRange(later, 0.01f, first - 0.1f);
        Assert.Equal(0, GUI.color.a);
    }

    [Theory]
    [InlineData("switch_scene", "CityScene")]
    [InlineData("switch_scene1", "asd_test")]
    public void TestButtonsLoadTheirScenes(string button, string scene)
    {
        // Outside a frame a load happens at once, so no frame is needed before checking.
        GameObject.Find(button).SendMessage("OnMouseDown");

        Assert.Equal(scene, Engine.ActiveScene);
        Assert.NotNull(GameObject.Find("Fade"));
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }
}
