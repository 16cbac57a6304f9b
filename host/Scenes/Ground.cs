// Scene "ground": a plain test ground: the settings, a wide solid floor with a wall at each side on
// the surface layer, the camera with CAM and CameraBrain, and the player made from its prefab as
// StateSaver.AddPlayer does. A host-side tracer writes the player's and the camera's positions
// every 10 frames.
using UnityEngine;

public static partial class Scenes
{
    static void Ground()
    {
        // Every level keeps the run's state; a builder that holds none gets one here.
        if (Object.FindObjectOfType<StateSaver>() == null)
        {
            if (Object.FindObjectOfType<GameControls>() == null)
                Obj("GameControls", null, typeof(GameControls));
            Obj("StateSaver", null, typeof(ColorSchemeManager), typeof(ComboCounter), typeof(StateSaver)).GetComponent<StateSaver>().spawnPlayer = false;
        }
        GameObject settings = Obj("Settings", null, typeof(GameSettings), typeof(LevelSettings));
        settings.GetComponent<GameSettings>().surfacemask = 1 << SurfaceLayer;

        GameObject ground = Obj("Ground", null, typeof(BoxCollider2D), typeof(SurfaceBrain));
        ground.layer = SurfaceLayer;
        ground.transform.position = new Vector3(0f, -2f, 0f);
        ground.GetComponent<BoxCollider2D>().size = new Vector2(200f, 4f);

        // A wall on each side, 25 units out and 20 high, to slide down and jump off.
        for (int side = -1; side <= 1; side += 2)
        {
            GameObject wall = Obj(side < 0 ? "LeftWall" : "RightWall", null,
                typeof(BoxCollider2D), typeof(SurfaceBrain));
            wall.layer = SurfaceLayer;
            wall.transform.position = new Vector3(side * 26f, 10f, 0f);
            wall.GetComponent<BoxCollider2D>().size = new Vector2(2f, 20f);
            wall.GetComponent<SurfaceBrain>().surfacenormal = new Vector2(-side, 0f);
        }

        MainCamera(typeof(Camera), typeof(CAM), typeof(CameraBrain));

        Object.Instantiate(PrePlayer());

        Obj("Tracer", null, typeof(MotionTracer));
    }

    // Traces where the player and the camera are, every 10 frames.
    class MotionTracer : MonoBehaviour
    {
        void LateUpdate()
        {
            if (Engine.Frame % 10 != 0 || GameControls.player == null) return;
            Vector2 p = GameControls.player.POSITION;
            Vector2 c = Camera.main.transform.position;
            Engine.Trace("player at " + p.x.ToString("0.00") + " " + p.y.ToString("0.00")
                + (GameControls.player.plat.GROUNDED ? " grounded" : "")
                + (GameControls.player.ISDUCKING ? " ducking" : "")
                + ", camera at " + c.x.ToString("0.00") + " " + c.y.ToString("0.00"));
        }
    }
}
