using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps enemies coming while it has any: every interval seconds one of airborn goes on a random
/// air cell and one of grounded on a random ground cell.
/// </summary>
public class EnemySpawnBrain : MonoBehaviour
{
    public List<GameObject> airborn = new List<GameObject>();
    public List<GameObject> grounded = new List<GameObject>();
    public float interval = 4f;

    float timer;
    LevelChunks lc;
    DressingSpawner dress;

    void Start()
    {
        lc = FindObjectOfType<LevelChunks>();
        dress = FindObjectOfType<DressingSpawner>();
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer < interval)
            return;
        timer = 0;
        if (airborn.Count > 0)
            dress.Spawn(airborn[Random.Range(0, airborn.Count)], lc.RandomAirPosition(false));
        if (grounded.Count > 0)
            dress.Spawn(grounded[Random.Range(0, grounded.Count)], lc.RandomGroundPosition(false));
    }
}
