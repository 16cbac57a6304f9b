// The host's scene builders: each scene name the game loads, and the prefabs its scripts instantiate.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // Prefab assets by name, for Instantiate fields and Resources.Load.
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public static void RegisterAll()
    {
        Prefabs.Clear();
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("ground", Ground);
        Engine.RegisterScene("enemies", Enemies);
        Engine.RegisterScene("loot", LootScene);
        RegisterLevels();
        RegisterLevelScripts();
        RegisterBosses();
        RegisterGuns();
        RegisterHeads();
        RegisterStory();
        Engine.RegisterScene("Highscore", Highscore);
        Engine.RegisterScene("score", ScoreLevel);
        Engine.RegisterScene("DailyIntro", () => Daily(typeof(DailyIntro)));
        Engine.RegisterScene("DailyLevel", () => Daily(typeof(DailyLevel)));
    }

    // A scene object: parented first, then its components (their Awake runs once the builder is done).
    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // The scene's main camera at z -10, with its components.
    public static GameObject MainCamera(params Type[] components)
    {
        GameObject cam = Obj("Main Camera", null, components);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        return cam;
    }

    // The plain camera of the screens that are not levels, on their dusk background.
    static Camera DuskCamera()
    {
        Camera c = MainCamera(typeof(Camera)).GetComponent<Camera>();
        c.backgroundColor = new Color(0.1f, 0.09f, 0.12f, 1f);
        return c;
    }

    // A prefab asset: never runs itself; Instantiate copies it. Children: Obj(name, prefab.transform, ...).
    public static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Engine.NewAsset(name);
        foreach (Type t in components) go.AddComponent(t);
        Prefabs[name] = go;
        return go;
    }
}
