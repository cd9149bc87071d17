/*
 * Spawn moves its object onto a randomly chosen SpawnPoint-tagged object, copying that object's
 * position and rotation. The ClassManager team filters the candidates.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthController : MonoBehaviour
{
    public void Spawn()
    {
        // A spawn point of the player's team; any spawn point when none is (FFA).
        Team team = GetComponent<ClassManager>().Team;
        List<GameObject> spawnPoints = new List<GameObject>();
        foreach (GameObject spawnPoint in GameObject.FindGameObjectsWithTag("SpawnPoint"))
        {
            TeamSpawn teamSpawn = spawnPoint.GetComponent<TeamSpawn>();
            if (teamSpawn != null && teamSpawn.Team == team)
                spawnPoints.Add(spawnPoint);
        }
        // With Team.None no TeamSpawn matches, because Scenes builds only Red and Blue spawns, so
        // every spawn point becomes a candidate.
        if (spawnPoints.Count == 0)
            spawnPoints.AddRange(GameObject.FindGameObjectsWithTag("SpawnPoint"));

        // Integer Random.Range excludes its upper bound, so with two points the index is 0 or 1.
        GameObject chosen = spawnPoints[Random.Range(0, spawnPoints.Count)];
        transform.position = chosen.transform.position;
        transform.rotation = chosen.transform.rotation;
    }
}
