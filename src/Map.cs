/*
 * Holds the saved map: named cities, each with its buildings, and each building with its spot
 * index and the circle it stands on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Map 
{
    public List<City> cities = new List<City>();
}

[Serializable]
public class City
{
    public string Name;
    public List<Building> Buildings = new List<Building>();

    public City(string name, List<Building> buildings)
    {
        this.Name = name;
        this.Buildings = buildings;
    }

}


[Serializable]
public class Building
{

    public String Name;
    public int Id;
    public Circle Circle;


    public Building(String name, int id, float circleRadius)
    {
        this.Name = name;
        this.Id = id;
        this.Circle = new Circle(circleRadius);
    }

    public Building(String name, int id, Circle circle)
    {
        this.Name = name;
        this.Id = id;
        this.Circle = circle;
    }


}

[Serializable]
public class Circle
{
    public float Radius;

    [NonSerialized] public Vector3[] AllCirclePoints;
    /// <summary>
    /// Not saved; BinaryFormatter runs no field initializers, so after loading this is null until
    /// the spots are spawned again.
    /// </summary>
    [NonSerialized] public List<GameObject> SpawnPoints = new List<GameObject>();
    

    public Circle(float radius)
    {
        Radius = radius;
    }

}
