using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Crawling along walls: surfaces holds the level's surfaces that wall crawlers walk on, started
/// anew for each level.
/// </summary>
public class WallCrawlingBehaviour : MonoBehaviour
{
    public static List<SurfaceBrain> surfaces = new List<SurfaceBrain>();
}
