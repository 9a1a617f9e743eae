// Stand-in for the A* Pathfinding Project kit (asset-store code, not available): written for this project; only the members the game's code calls.
// Path just holds its points. Scanning a navmesh is out of scope: AstarPath.Scan only counts the scans in `scans` for the host and tests.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
    }
}

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;
    public int scans;

    void Awake() { active = this; }

    public void Scan() { scans++; }
}
