using System;
using UnityEngine;

public class Util
{
    public class Math
    {
        public static Vector2 getLineIntersectionPoint(Vector2 ps1, Vector2 pe1, Vector2 ps2, Vector2 pe2)
        {
            // Get A,B,C of first line - points : ps1 to pe1
            float A1 = pe1.y - ps1.y;
            float B1 = ps1.x - pe1.x;
            // Each line is written as A*x + B*y = C. The lines are treated as infinite, not as
            // segments.
            float C1 = A1 * ps1.x + B1 * ps1.y;

            // Get A,B,C of second line - points : ps2 to pe2
            float A2 = pe2.y - ps2.y;
            float B2 = ps2.x - pe2.x;
            float C2 = A2 * ps2.x + B2 * ps2.y;

            // Get delta and check if the lines are parallel
            float delta = A1 * B2 - A2 * B1;
            // Only exact zero is rejected, so nearly parallel lines give very large coordinates.
            // Example: (0,0)-(2,2) and (0,2)-(2,0) give delta -8 and the point (1,1).
            if(delta == 0)
                throw new System.Exception("Util.Math.getLineIntersectionPoint: lines are parallel");
        
            // now return the Vector2 intersection point
            return new Vector2(
                (B2 * C1 - B1 * C2) / delta,
                (A1 * C2 - A2 * C1) / delta
            );
        }
    }
}
