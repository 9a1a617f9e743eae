using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

//В каком-то плане, решил поюзать экстеншен методы, чтобы кода было меньше и всякие однотипные функции выполнить

public static class AdditionalFunctionality
{
    /// <summary>
    /// Squared distance avoids a square root where only comparison is needed.
    /// </summary>
    public static float SqrDistanceTo(this Vector3 from, Vector3 to)
    {
        return (to - from).sqrMagnitude;
    }
    //Нужно для оценки длины пути между точкой и персонажем.
    public static float Length(this Path p, Transform finalPoint = null)
    {
        List<Vector3> l = p.vectorPath;
        float ans = 0;
        if(l.Count < 2)
        {
            return 0;
        }
        for (int i = 0; i < l.Count - 1; ++i)
        {
            ans += Mathf.Sqrt(l[i].SqrDistanceTo(l[i + 1]));
        }
        // Adds the gap from the last path point to the target when the path ends short of it.
        if(finalPoint != null)
        {
            ans += Mathf.Sqrt(l[l.Count - 1].SqrDistanceTo(finalPoint.position));
        }
        return ans;
    }    
}
