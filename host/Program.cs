// The start: dotnet run --project host -- [SCENE] [--input FILE|-] [--frames N] [--seed N] [--data DIR] [--editor]
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        string scene = "splash", input = null, data = "save";
        // The seed is kept non-negative and printed at frame 0, so passing it back with --seed
        // should give the same random sequence.
        int frames = 0, seed = Environment.TickCount & 0x7fffffff;
        bool editor = false;
        try
        {
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // args[++i] takes the next argument as the value; if it is missing,
                    // IndexOutOfRangeException is thrown and reported below with exit code 2.
                    case "--input": input = args[++i]; break;
                    case "--frames": frames = int.Parse(args[++i]); break;
                    case "--seed": seed = int.Parse(args[++i]); break;
                    case "--data": data = args[++i]; break;
                    case "--editor": editor = true; break;
                    default:
                        if (args[i].StartsWith("--")) throw new ArgumentException("unknown option " + args[i]);
                        // Any word not starting with "--" names the scene, and the last such word
                        // wins.
                        scene = args[i];
                        break;
                }
            }
            List<KeyValuePair<int, KeyCode[]>> script = input == null ? new List<KeyValuePair<int, KeyCode[]>>()
                : Parse(input == "-" ? Console.In : new StreamReader(input));
            Runner r = new Runner(data, seed, editor);
            r.Echo = Console.WriteLine;
            Console.WriteLine("0 seed " + seed);
            r.Load(scene);
            // Each script line runs for its frame count with its keys held on every one of those
            // frames.
            foreach (KeyValuePair<int, KeyCode[]> step in script) r.Step(step.Key, step.Value);
            // --frames is a total, not an addition: a script covering 30 frames with --frames 100
            // runs 70 more idle frames, and a script already past 100 runs no extra frames.
            if (r.Frame < frames) r.Step(frames - r.Frame);
            foreach (string line in r.Dump()) Console.WriteLine(line);
            return 0;
        }
        catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IOException || ex is IndexOutOfRangeException)
        {
            Console.Error.WriteLine("host: " + ex.Message);
            Console.Error.WriteLine("usage: dotnet run --project host -- [SCENE] [--input FILE|-] [--frames N] [--seed N] [--data DIR] [--editor]");
            return 2;
        }
    }

    // Lines "N KEY..." hold those keys for N frames; "N" alone waits; "#" starts a comment.
    static List<KeyValuePair<int, KeyCode[]>> Parse(TextReader reader)
    {
        List<KeyValuePair<int, KeyCode[]>> script = new List<KeyValuePair<int, KeyCode[]>>();
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            // A null separator array splits on any whitespace.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            KeyCode[] keys = new KeyCode[words.Length - 1];
            for (int i = 1; i < words.Length; i++)
            {
                KeyCode k;
                // TryParse also accepts numeric text such as "999", so IsDefined rejects numbers
                // that name no key.
                if (!Enum.TryParse(words[i], true, out k) || !Enum.IsDefined(typeof(KeyCode), k)) throw new ArgumentException("unknown key " + words[i]);
                keys[i - 1] = k;
            }
            // A line holding only a count gives an empty key array, a wait; a count that is not a
            // number throws FormatException.
            script.Add(new KeyValuePair<int, KeyCode[]>(int.Parse(words[0]), keys));
        }
        return script;
    }
}
