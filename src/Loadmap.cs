using System.Collections.Generic;
using UnityEngine;

public class Loadmap
{
    public static Loadmap Instance { get; } = new Loadmap();

    /// <summary>
    /// Reads Resources/Levels/&lt;mode&gt;/&lt;n&gt;.txt: an optional "time N" line, then the rows,
    /// top row first.
    /// </summary>
    public Level GetLevel(Mode mode, int n)
    {
        TextAsset file = Resources.Load<TextAsset>("Levels/" + mode + "/" + n);
        // Only maps 1-3 of each mode ship; later levels replay them as placeholders.
        if (file == null) file = Resources.Load<TextAsset>("Levels/" + mode + "/" + ((n - 1) % 3 + 1));
        List<string> lines = new List<string>(file.text.Split('\n'));
        lines = lines.ConvertAll(l => l.TrimEnd('\r')).FindAll(l => l.Length > 0);
        Level level = new Level();
        if (lines[0].StartsWith("time "))
        {
            level.time = int.Parse(lines[0].Substring("time ".Length));
            lines.RemoveAt(0);
        }
        level.cells = new char[lines.Count, lines[0].Length];
        for (int i = 0; i < lines.Count; i++)
        {
            for (int j = 0; j < lines[0].Length; j++)
            {
                level.cells[i, j] = lines[lines.Count - 1 - i][j];
            }
        }
        return level;
    }
}
