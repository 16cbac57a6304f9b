using UnityEngine;

/// <summary>
/// Lays the level's ground: each piece is a SurfaceBrain strip with its look, an object of its own
/// (the level's object moves when the boss's sting plays from it).
/// </summary>
public class LevelBuilder : MonoBehaviour
{
    /// <summary>
    /// A piece of ground from start to end with the rock on its left, so a floor runs leftward;
    /// lit pieces face the level's light.
    /// </summary>
    public void CreateGround(Vector2 start, Vector2 end, bool lit)
    {
        GameObject g = new GameObject("Ground");
        SurfaceBrain sb = g.AddComponent<SurfaceBrain>();
        // SurfaceBrain keeps its strip on the right of the way it runs.
        sb.Setup(end, start);
        g.AddComponent<SpriteRenderer>();
        SurfaceVisuals visuals = g.AddComponent<SurfaceVisuals>();
        visuals.sb = sb;
        visuals.LIT = lit;
    }
}
