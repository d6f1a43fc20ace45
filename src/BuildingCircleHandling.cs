using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/* THIS SCRIPT SETS UP THE CIRCLES AND SPAWNS ALL SAVED BUILDINGS!*/
public partial class BuildingCircleHandling : MonoBehaviour
{
    private Map Map;
    private string savePath;

    private void Start()
    {
        // The save file sits in the per-user persistent data folder, so it survives scene loads
        // and restarts.
        savePath = Application.persistentDataPath + "/map.dat";
        Load();
    }

    /// <summary>
    /// Saving on destroy writes the map back whenever the city scene is unloaded.
    /// </summary>
    private void OnDestroy()
    {
        Save();
    }  

    void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = null;
        if (!File.Exists(savePath))
        {
            file = File.Create(savePath);
        }
        else
        {
            file = File.Open(savePath, FileMode.Open);
        }
        try
        {
            bf.Serialize(file, this.Map);
        }
        finally
        {
            file.Close();
        }
    }

    /// <summary>
    /// Deserializes the whole map, then draws and fills only the city named in PlayerPrefs
    /// "LoadCity".
    /// </summary>
    void Load()
    {
        if (!File.Exists(savePath))
        {
            this.Map = new Map();
            Save();
        }

        BinaryFormatter bf = new BinaryFormatter();
        // The binder limits deserialization to the map's own types, so any other type named in the
        // file ends the load with an exception.
        bf.Binder = new MapBinder();
        FileStream file = File.Open(savePath, FileMode.Open);
        try
        {
            this.Map = (Map)bf.Deserialize(file);
        }
        finally
        {
            file.Close();
        }

        var city = GetCurrentCity(); //We are getting the current city...

        if (city == null)
        {
            city = CreateCity();
        }

        SpawnCity(city);
    }

    //Henter den aktuelle city
    City GetCurrentCity()
    {
        Debug.Log("Current city is " + PlayerPrefs.GetString("LoadCity"));
      
        // FirstOrDefault() gives null when no city matches, so Load creates the city.
        return Map.cities.Where(city => city.Name == PlayerPrefs.GetString("LoadCity")).FirstOrDefault();
       
    }

    // Makes the city named in PlayerPrefs "LoadCity", starting with a Police building on a new circle
    City CreateCity()
    {
        var city = new City(PlayerPrefs.GetString("LoadCity"), new List<Building> { new Building("Police", 0, 10) });
        Map.cities.Add(city);
        return city;
    }

    //Spawner bygningerne og Cirklerne
    void SpawnCity(City city)
    {
        // Der tegnes først SpawnPoints for hver bygning og circle

        // One list for all buildings, so each radius draws its circle and sets out its spots once.
        List<float> radiuses = new List<float>();
        city.Buildings.ForEach(building => {

            Circle circle = building.Circle;
        
            if (!radiuses.Contains(circle.Radius))
            {
                radiuses.Add(circle.Radius);
                circle.AllCirclePoints = CreateCircle(circle.Radius, .05f);
                GameObject BuildingSpotPrefab = (GameObject)Resources.Load("Prefabs/BuildingSpot", typeof(GameObject));
                
                SpawnBuildingSpots(BuildingSpotPrefab, circle, 4);
              
            }
            
        });
        
        // Der spawnes så bygninger med Circle
        city.Buildings.ForEach(building => {
            LoadBuilding(building);
        });
    }

    /// <summary>
    /// Building.Id indexes the circle's SpawnPoints, so spots must be spawned before any building
    /// loads.
    /// </summary>
    public void LoadBuilding(Building building)
    {
        GameObject buildingPrefab = (GameObject)Resources.Load("Prefabs/Building/" + building.Name, typeof(GameObject));
        if (buildingPrefab == null)
        {
            Debug.Log("Building did not exist!");
            throw new Exception("Building did not exist: Prefabs/Building/" + building.Name);
        }
        Debug.Log(building.Id);
        Debug.Log(building.Circle.SpawnPoints.Count);

        //Der bliver spawnet et objekt som kan interageres med
        Instantiate(buildingPrefab, building.Circle.SpawnPoints[building.Id].transform.position, Quaternion.identity);
        // The spot is destroyed so it cannot be clicked again; its slot in the list stays, keeping
        // later Ids valid.
        Destroy(building.Circle.SpawnPoints[building.Id]); // Fjerner BygningsSpot

    }

    /// <summary>
    /// Place first, then record and save, so a missing prefab throws before the building enters the
    /// saved map.
    /// </summary>
    public void SpawnNewBuilding(Building building)
    {
        LoadBuilding(building);
        GetCurrentCity().Buildings.Add(building);
        Save();
    }

    //Denne metode tegner cirklerne på map scenen!
    Vector3[] CreateCircle(float radius, float lineWidth)
    {
        var gameObject = new GameObject { name = name };
        // The small lift keeps the drawn circle just above a ground plane at height zero.
        gameObject.transform.Translate(new Vector3(0, 0.01f, 0));

        //Tegner cirklen - se Gameobjects.cs
        return gameObject.DrawCircle(radius, lineWidth);
    }

    void SpawnBuildingSpots(GameObject spotPrefab, Circle circle, int count)
    {
        // With 361 circle points and count 4 the step is 90, giving spots at indexes 0, 90, 180
        // and 270; the closing point 360 lies on the first, so it gets none.
        for (int i = 0; i < circle.AllCirclePoints.Length - 1; i += circle.AllCirclePoints.Length / count)
        {
            GameObject spot = Instantiate(spotPrefab, circle.AllCirclePoints[i], Quaternion.identity);
            
            //Udført for at holde styr på bygninger og hvor i rækkefølgen de er placeret i
            if (circle.SpawnPoints == null)
            {
                circle.SpawnPoints = new List<GameObject>();
            }
            circle.SpawnPoints.Add(spot);

            // The spot's Id is its index in SpawnPoints, matching the Building.Id used to find it
            // again.
            spot.GetComponent<BuildingSpotLogic>().Id = circle.SpawnPoints.Count() - 1;
            //Set Circle and id for building spot
            spot.GetComponent<BuildingSpotLogic>().Circle = circle;

        }
    }

    // Only the map's own types may be read back from the save file
    private sealed class MapBinder : SerializationBinder
    {
        private static readonly Type[] allowedTypes =
        {
            typeof(Map), typeof(City), typeof(Building), typeof(Circle),
            typeof(List<City>), typeof(List<Building>), typeof(City[]), typeof(Building[])
        };

        /// <summary>
        /// Only the type name is compared; the assembly name is ignored.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in allowedTypes)
            {
                if (type.FullName == typeName)
                {
                    return type;
                }
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
