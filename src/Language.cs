using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// <summary>
/// The texts of the menus in each language, read once from the embedded Resources/Language.tsv
/// (a key column, then one column per LanguageCode). A key that is not in the table comes back as
/// it is. The language chosen is saved (ES2 key "language") and is the one of the next start;
/// English before any was chosen.
/// </summary>
public static class Language
{
    static LanguageCode current = ES2.Exists("language") ? ES2.Load<LanguageCode>("language") : LanguageCode.EN;
    static Dictionary<string, string[]> texts;

    public static string Get(string key)
    {
        if(texts == null)
        {
            Load();
        }
        string[] row;
        if(key != null && texts.TryGetValue(key, out row))
        {
            return row[(int)current];
        }
        return key;
    }

    public static LanguageCode CurrentLanguage()
    {
        return current;
    }

    public static void SwitchLanguage(LanguageCode code)
    {
        current = code;
        ES2.Save(code, "language");
    }

    static void Load()
    {
        texts = new Dictionary<string, string[]>();
        Assembly assembly = typeof(Language).Assembly;
        string resource = null;
        foreach(string name in assembly.GetManifestResourceNames())
        {
            if(name.EndsWith("Language.tsv"))
            {
                resource = name;
            }
        }
        using(StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
        {
            // The header names the language of each column after the key.
            string[] header = reader.ReadLine().Split('\t');
            int[] columns = new int[Enum.GetValues(typeof(LanguageCode)).Length];
            for(int i = 1; i < header.Length; i++)
            {
                columns[(int)Enum.Parse(typeof(LanguageCode), header[i].Trim())] = i;
            }
            string line;
            while((line = reader.ReadLine()) != null)
            {
                if(line.Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                string[] row = new string[columns.Length];
                for(int c = 0; c < columns.Length; c++)
                {
                    row[c] = cells[columns[c]];
                }
                texts[cells[0]] = row;
            }
        }
    }
}
