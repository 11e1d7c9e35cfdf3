using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The current language's strings. Each language is a file Languages/CODE.txt beside the game, one
/// "key=text" a line.
/// </summary>
public static class Language
{
    static Dictionary<string, string> strings = Load("EN");

    /// <summary>
    /// An empty or unknown code leaves the current language.
    /// </summary>
    public static void SwitchLanguage(string code)
    {
        Dictionary<string, string> loaded = Load(code);
        if (loaded != null)
        {
            strings = loaded;
            Debug.Log("Language " + code);
        }
    }

    public static string Get(string key)
    {
        return strings.TryGetValue(key, out string text) ? text : key;
    }

    static Dictionary<string, string> Load(string code)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
        if (string.IsNullOrEmpty(code) || !File.Exists(path))
        {
            return null;
        }
        Dictionary<string, string> loaded = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(path))
        {
            string[] pair = line.Split('=', 2);
            if (pair.Length == 2)
            {
                loaded[pair[0]] = pair[1];
            }
        }
        return loaded;
    }
}
