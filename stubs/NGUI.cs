// Stand-in for NGUI, the UI plug-in: the widget fields that the game's scripts set, and
// Localization, which reads Resources/Localization.csv (shipped with the game in src/) beside the
// program. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
    public string normalSprite, disabledSprite;
}

public class TweenColor : MonoBehaviour { }

/// <summary>Shows the text of its key, in the selected language, on the label beside it.</summary>
public class UILocalize : MonoBehaviour
{
    public string key = "";
}

public static class Localization
{
    static string selected = "English";
    static string[] languages;
    static Dictionary<string, string[]> texts;

    /// <summary>Setting it selects that language, as LoadAndSelect does.</summary>
    public static string language
    {
        get => selected;
        set => LoadAndSelect(value);
    }

    /// <summary>Selects a language and sets every live UILocalize's label to its key's text (the key itself where the data has none).</summary>
    public static bool LoadAndSelect(string value)
    {
        if (texts == null)
        {
            var rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv")).Select(Fields).ToList();
            languages = rows[0];
            texts = rows.Skip(1).ToDictionary(r => r[0]);
        }
        selected = value;
        int column = Array.IndexOf(languages, value);
        foreach (var localize in Engine.Roots().SelectMany(g => g.GetComponentsInChildren<UILocalize>()))
        {
            string key = localize.key ?? "";
            localize.GetComponent<UILabel>().text = texts.TryGetValue(key, out var row) && column > 0 && row[column] != "" ? row[column] : key;
        }
        return column > 0;
    }

    /// <summary>One CSV line; a field in double quotes may hold commas.</summary>
    static string[] Fields(string line)
    {
        var fields = new List<string>();
        for (int i = 0; i <= line.Length; i++)
        {
            int end = line.IndexOf(',', i);
            if (i < line.Length && line[i] == '"')
            {
                end = line.IndexOf('"', i + 1);
                fields.Add(line.Substring(i + 1, end - i - 1));
                i = end + 1;
                continue;
            }
            if (end < 0) end = line.Length;
            fields.Add(line.Substring(i, end - i));
            i = end;
        }
        return fields.ToArray();
    }
}
