// Drives the game in-process: loads a scene through the host's builders, steps frames with held keys, keeps the trace.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class Runner
{
    public readonly List<string> Trace = new List<string>();
    public Action<string> Echo;
    public readonly string DataDir;

    // Wipes the engine (so runs can follow one another in one process) and sets the save folder, seed and editor flag.
    public Runner(string dataDir = null, int seed = 0, bool editor = false)
    {
        Engine.Reset();
        DataDir = Path.GetFullPath(dataDir ?? "save");
        Directory.CreateDirectory(DataDir);
        Application.persistentDataPath = DataDir;
        Application.isEditor = editor;
        UnityEngine.Random.InitState(seed);
        Engine.Tracer = line =>
        {
            string l = Engine.Frame + " " + line;
            Trace.Add(l);
            if (Echo != null) Echo(l);
        };
        Engine.ResourceProvider = name =>
        {
            GameObject go;
            return Scenes.Prefabs.TryGetValue(name, out go) ? go : null;
        };
        Scenes.RegisterAll();
    }

    public string Scene { get { return Engine.ActiveScene; } }
    public int Frame { get { return Engine.Frame; } }

    public void Load(string scene) { Engine.Start(scene); }

    // Runs frames with these keys held throughout.
    public void Step(int frames = 1, params KeyCode[] held)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.SetKeys(held);
            Engine.Step();
        }
    }

    // An object by path "Root/Child/Obj" (inactive ones too), in the scene or kept by DontDestroyOnLoad.
    public GameObject Find(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        foreach (bool kept in new[] { false, true })
            foreach (GameObject root in Engine.Roots(kept))
            {
                if (root.name != parts[0]) continue;
                if (parts.Length == 1) return root;
                Transform t = root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
        return null;
    }

    public T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public bool Traced(string part) { return Trace.Exists(l => l.Contains(part)); }

    public string[] SavedKeys()
    {
        List<string> keys = new List<string>();
        foreach (string f in Directory.GetFiles(DataDir, "*", SearchOption.AllDirectories)) keys.Add(Path.GetRelativePath(DataDir, f));
        keys.Sort(StringComparer.Ordinal);
        return keys.ToArray();
    }

    // The active scene and its root objects with their components and children, then the kept objects and the saved keys.
    public List<string> Dump()
    {
        List<string> lines = new List<string>();
        lines.Add("scene " + Scene + " at frame " + Frame);
        foreach (GameObject go in Engine.Roots(false)) DumpObject(go, "  ", lines);
        lines.Add("kept");
        foreach (GameObject go in Engine.Roots(true)) DumpObject(go, "  ", lines);
        lines.Add("saved");
        foreach (string k in SavedKeys()) lines.Add("  " + k);
        return lines;
    }

    static void DumpObject(GameObject go, string indent, List<string> lines)
    {
        StringBuilder sb = new StringBuilder(indent + go.name);
        if (!go.activeSelf) sb.Append(" (inactive)");
        List<string> names = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
            if (c.GetType() != typeof(Transform))
                names.Add(c is Behaviour && !((Behaviour)c).enabled ? c.GetType().Name + "(off)" : c.GetType().Name);
        if (names.Count > 0) sb.Append(" [" + string.Join(", ", names) + "]");
        lines.Add(sb.ToString());
        foreach (Transform child in go.transform) DumpObject(child.gameObject, indent + "  ", lines);
    }
}
