/*
 * Generates a random robot level through LevelChunks: ten blocks joined by cursor steps. Some
 * blocks get a second block reached by a vertical step, and some are followed by a gap that fake
 * platforms bridge later. After GenerateLevel builds the cells, it places the entry and exit and
 * rolls enemies once per column. Each frame it draws debug crosses on the air, ground and wall
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class RobotLandsTest : MonoBehaviour
{
    LevelChunks lc;
    DressingSpawner dress;

	// Use this for initialization
	void Start ()
    {
        lc = GetComponent<LevelChunks>();
        dress = GetComponent<DressingSpawner>();

        List<Vector2> dropdownblocks = new List<Vector2>();
        int rooms = 10;
        for (int i = 0; i < rooms; i++)
        {
            int height = Random.Range(4, 6);
            int width = Random.Range(1, 5);
            lc.Block(height, width, false);
            // 30% of blocks get a second, smaller block width+3 to width+7 units up. The cursor
            // steps up to place it and back down by the same amount, so the chain's path is
            // unchanged.
            bool hasStairs = Random.Range(0, 100) < 30;
            
            if (hasStairs)
            {
                int x = 0;
                int y = Random.Range(width+3, width+8);
                lc.Step(x,y);
                lc.Block(Random.Range(1, height-1),Random.Range(1, width), false);
                lc.Step(-x,-y);            
            }
            bool hasdropdown = Random.Range(0, 100) < 30;
            if(hasdropdown)
            {
                // Positions are stored as start and end pairs, raised by width, so the loop after
                // GenerateLevel can read them two at a time.
                dropdownblocks.Add(lc.Generator.Position() + Vector2.up * width);
                lc.Step(Random.Range(9, 16), Random.Range(-3, 3));
                dropdownblocks.Add(lc.Generator.Position() + Vector2.up * width);
            }
            else
            {
                int wid = 4;
                
                if (Random.Range(0, 2) == 0)
                {
                    height = 8;
                }

                lc.Step(Random.Range(0, wid), Random.Range(0, 3));
            }
        }
        lc.Block(5, 5, false);

        lc.GenerateLevel(0.5f, 1);

        for (int i = 0; i < dropdownblocks.Count; i += 2)
        {
            Vector2 start = dropdownblocks[i];
            Vector2 target = dropdownblocks[i + 1];

            Vector2 dir = (target - start).normalized;

            float _distfromstart = Random.Range(3f, 4f);
            float _distfromend = Random.Range(3f, 4f);

            // Platforms start 3 to 4 units from the gap's start and repeat every distfromend until
            // that same distance from its end. A 12-unit gap with 3.5 and 3 gets platforms at 3.5
            // and 6.5, and 9.5 stops the loop.
            for (float dist = _distfromstart; dist < (start-target).magnitude-_distfromend; dist+=_distfromend)
            {
                Vector2 pos = start + dir * (dist + 0.5f) + Random.insideUnitCircle * 0.5f;
                dress.Spawn(dress.fakePlatform, pos, true);
            }
        }

        dress.SpawnButthole(lc.GroundPositionOnXAxis(0,-1) + new Vector2(1,2), 0.075f, 5);
        dress.SpawnEndDoor(lc.GroundPositionOnXAxis(lc.LevelRight+1, -1) + new Vector2(-1,2), "none", 0.075f, 5);
        // Makes one roll per column. The else-if chain spawns at most one robot type, trying later
        // types only when earlier rolls fail, while the critter roll is independent.
        for (int i = 0; i < lc.LevelWidth; i++)
        {
            if (Like(10))
            {
                dress.Spawn(dress.boxbot, lc.RandomAirPosition(true), true);
            }
            else if (Like(5))
            {
                dress.Spawn(dress.ballerbot, lc.RandomGroundPosition(true), true);
            }
            else if (Like(7))
            {
                dress.Spawn(dress.robotwalker, lc.RandomGroundPosition(true), true);
            }
            else if (Like(7))
            {
                dress.Spawn(dress.shootingturret, lc.RandomWallPosition(true), true);
            }
            if (Like(5))
            {
                dress.SpawnCritter(lc.RandomGroundPosition(false), CritterBehaviour.CritterType.LittleGuy);
            }
        }
    }

    /// <summary>
    /// Returns true with the given percent chance, because the integer roll runs from 0 to 99.
    /// </summary>
    bool Like(int chance)
    {
        return Random.Range(0, 100) < chance;
    }

	// Update is called once per frame
	void Update ()
    {
        foreach (Vector2 pos in lc.AirPositions())
        {
            GameControls.DrawCross(pos, Color.yellow);
        }

        foreach (Vector2 pos in lc.GroundPositions())
        {
            GameControls.DrawCross(pos, Color.red);
        }

        foreach (Vector2 pos in lc.WallPositions())
        {
            GameControls.DrawCross(pos, Color.green);
        }
    }
}
