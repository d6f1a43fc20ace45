using System;
using UnityEngine;


/* Dette script lytter til mouseklick så man kan spawne et nyt building!
   Til sidst bliver en bygning spawnet med den metode som ligger i BuildingCircleHandling */

public class BuildingSpotLogic : MonoBehaviour
{
    public Circle Circle;
    public int Id;
    


    void OnMouseDown()
    {   
        // Denne variabel bruges til at vælge hvilken bygning det spawnes
        System.Random random = new System.Random();
        string name = "Police";
        // Next's upper bound is exclusive, so bid is 0 to 3 and every case is covered.
        int bid = random.Next(0, 4);
        switch (bid)
        {
            case 0:
                name = "Police"; break;
            case 1:
                name = "Firedepartment"; break;
            case 2:
                name = "Hospital"; break;
            case 3:
                name = "Mac"; break;
        }
        // Creation af et building! Som senere bruges til at spawne et byginng
        Building b = new Building(name, Id, Circle);

        GameObject.Find("MapManager").GetComponent<BuildingCircleHandling>().SpawnNewBuilding(b);


    }

}
