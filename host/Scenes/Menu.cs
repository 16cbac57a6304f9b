// Scene "menu": for now its camera and canvas; the menu itself comes with the menu issue.
using UnityEngine;

public static partial class Scenes
{
    static void Menu()
    {
        GameObject cam = Obj("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Camera c = cam.GetComponent<Camera>();
        c.backgroundColor = new Color(0.1f, 0.09f, 0.12f, 1f);
        c.orthographicSize = 5f;

        Obj("Canvas", null, typeof(Canvas));
    }
}
