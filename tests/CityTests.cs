/*
 * Checks the city scene: each test gets an empty save folder and a fresh Map, enters a city by
 * clicking it and running frames until CityScene is active. It then finds objects by name and
 * reads map.dat back with BinaryFormatter as a Map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class CityTests
{
    public CityTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Program.Setup();
    }

    [Fact]
    public void EnteringACityWithNoSaveFileMakesItWithARingAPoliceAndThreeFreeSpots()
    {
        Enter("Aarhus");

        var ring = Engine.Objects.Select(o => o.GetComponent<LineRenderer>()).Single(line => line != null);
        Assert.Equal(361, ring.positionCount);
        // Every one of the 361 ring points lies 10 from the origin, to four decimal places.
        Assert.All(Enumerable.Range(0, 361), i => Assert.Equal(10, Vector3.Distance(ring.GetPosition(i), default), 4));
        Assert.Equal(new Vector3(0, 0, 10), Named("Police(Clone)").Single().transform.position);
        Assert.Equal(3, Named("BuildingSpot(Clone)").Count);
    }

    [Fact]
    public void ClickingAFreeSpotPutsABuildingThereAndSavesTheMap()
    {
        Enter("Aarhus");
        var spot = Named("BuildingSpot(Clone)")[1];
        spot.SendMessage("OnMouseDown");

        // The building just placed is the last in the only saved city's list, and it carries the
        // clicked spot's Id.
        var saved = ReadSave().cities.Single().Buildings.Last();
        Assert.Equal(spot.GetComponent<BuildingSpotLogic>().Id, saved.Id);
        Assert.Equal(spot.transform.position, Named(saved.Name + "(Clone)").Last().transform.position);
        Assert.DoesNotContain(spot, Engine.Objects);
        // The clicked spot leaves the scene, so two of the three remain.
        Assert.Equal(2, Named("BuildingSpot(Clone)").Count);
    }

    [Fact]
    public void GoingBackAndEnteringAgainShowsTheSameCityAndTheOtherCityIsMadeAnew()
    {
        Enter("Aarhus");
        Named("BuildingSpot(Clone)")[1].SendMessage("OnMouseDown");
        var places = Places();
        Back();
        Enter("Aarhus");
        // Places joins each clone's name and position in list order, so the city must come back
        // with the same places in the same order.
        Assert.Equal(places, Places());
        Back();

        Enter("Odense");
        Assert.Single(Named("Police(Clone)"));
        Assert.Equal(3, Named("BuildingSpot(Clone)").Count);
        // Aarhus still holds two buildings after the visit to Odense.
        Assert.Equal(2, ReadSave().cities.Single(city => city.Name == "Aarhus").Buildings.Count);
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeEndsTheLoad()
    {
        using (var file = File.Create(Application.persistentDataPath + "/map.dat"))
        {
            // A List<string> is written where a Map belongs.
            new BinaryFormatter().Serialize(file, new List<string> { "Aarhus" });
        }
        // Debug.Log writes to standard output, so output is caught here to read the logged message
        // and restored before asserting.
        var stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Enter("Aarhus");
        Console.SetOut(stdout);

        Assert.Contains("Unexpected type in save file", log.ToString());
        Assert.Empty(Named("BuildingSpot(Clone)"));
        Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<LineRenderer>() != null);
    }

    [Fact]
    public void ABuildingWithNoPrefabThrowsAndIsNotSaved()
    {
        Enter("Aarhus");
        var spot = Named("BuildingSpot(Clone)")[0].GetComponent<BuildingSpotLogic>();
        var mapManager = GameObject.Find("MapManager").GetComponent<BuildingCircleHandling>();

        // No prefab is registered under Castle, so spawning throws.
        var error = Assert.Throws<Exception>(() => mapManager.SpawnNewBuilding(new Building("Castle", spot.Id, spot.Circle)));
        Assert.Equal("Building did not exist: Prefabs/Building/Castle", error.Message);
        Back();
        // After leaving, only the Police is saved, so the failed building never reached the file.
        Assert.Equal(new[] { "Police" }, ReadSave().cities.Single().Buildings.Select(b => b.Name));
    }

    static void Enter(string city)
    {
        GameObject.Find(city).SendMessage("OnMouseDown");
        for (int i = 0; i < 300 && Engine.ActiveScene != "CityScene"; i++)
        {
            Engine.Frame();
        }
        // The loop stops in the frame that opened CityScene, so one more frame runs Start on the
        // new scene's scripts.
        Engine.Frame();
    }

    static void Back() => GameObject.Find("BackButton").GetComponent<TestButtonManager>().BackToMap();

    static List<GameObject> Named(string name) => Engine.Objects.FindAll(o => o.name == name);

    static string Places() => string.Join(" ", Engine.Objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.name + o.transform.position));

    static Map ReadSave()
    {
        using var file = File.OpenRead(Application.persistentDataPath + "/map.dat");
        return (Map)new BinaryFormatter().Deserialize(file);
    }
}
