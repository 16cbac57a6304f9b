// Small working replacement of the Easy Save 2 library: a file a key in Application.persistentDataPath, holding the value as JSON (classes by their public fields).
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

    public static void Save<T>(T param, string identifier)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(param, Options));
    }

    public static T Load<T>(string identifier)
    {
        return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(identifier)), Options);
    }

    public static bool Exists(string identifier)
    {
        return File.Exists(PathOf(identifier));
    }

    public static void Delete(string identifier)
    {
        File.Delete(PathOf(identifier));
    }

    // The key escaped as a URI data string, so any key makes a legal file name and the name gives the key back.
    static string PathOf(string identifier)
    {
        return Path.Combine(Application.persistentDataPath, Uri.EscapeDataString(identifier));
    }
}
