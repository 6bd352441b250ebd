/*
 * Holds the objects spawned onto one road segment: AddObstacles parents them, places them in local
 * space and records them, and Release destroys them all and empties the list. Init must run first,
 * since it creates the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadSegment : MonoBehaviour
{
    public List<GameObject> obstacles;

    public void Init()
    {        
        obstacles = new List<GameObject>();
    }

    public void AddObstacles(GameObject Obst, Vector2 pos, int line)
    {
        Obst.transform.parent = this.transform;
        Obst.transform.localPosition = pos;
        obstacles.Add(Obst);
        Obst.GetComponent<Obstacle>().numSort = line + 3;
    }

    public void Release()
    {
        for (int i = 0; i < obstacles.Count; i++)
        {
            Destroy(obstacles[i]);
        }
        obstacles.Clear();
    }    
}
