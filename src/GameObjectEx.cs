using UnityEngine;

// Metoden tager fat i nogle bestemte conponents som gameobject indeholder og tegner en cirkel 
public static class GameObjectEx
{
    public static Vector3[] DrawCircle(this GameObject container, float radius, float lineWidth)
    {
        var segments = 360;
        var line = container.AddComponent<LineRenderer>();
        line.useWorldSpace = false;
        line.material.color = Color.gray;
        line.startWidth = lineWidth;
        line.endWidth = lineWidth;
        // One extra point repeats the start so the line closes the circle.
        line.positionCount = segments + 1;

        var pointCount = segments + 1; // add extra point to make startpoint and endpoint the same to close the circle
        var points = new Vector3[pointCount];

        for (int i = 0; i < pointCount; i++)
        {
            // Point 90 sits at 90 degrees, for example (radius, 0, 0).
            var rad = Mathf.Deg2Rad * (i * 360f / segments);
            // Points lie flat on the XZ plane around the container's local origin.
            points[i] = new Vector3(Mathf.Sin(rad) * radius, 0, Mathf.Cos(rad) * radius);
        }

        line.SetPositions(points);
        return points;
    }
}
