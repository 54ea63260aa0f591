using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the start program as a player would: a script of commands on standard input, the output
/// lines read back. Each run gets its own prefs file unless one is handed in.
/// </summary>
public class GameRun
{
    public string Out;
    public string Error;
    public List<string> Lines;

    /// <summary>
    /// A new prefs file holding the given "key", "value" pairs.
    /// </summary>
    public static string NewPrefs(params string[] pairs)
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");
        List<string> lines = new List<string>();
        for (int i = 0; i + 1 < pairs.Length; i += 2) lines.Add(pairs[i] + "\t" + pairs[i + 1]);
        File.WriteAllLines(path, lines);
        return path;
    }

    public static string Prefs(string path, string key)
    {
        foreach (string line in File.ReadAllLines(path))
            if (line.StartsWith(key + "\t")) return line.Substring(key.Length + 1);
        return null;
    }

    Process _process;
    System.Threading.Tasks.Task<string> _output, _error;

    public static GameRun Start(string script, string prefs = null, string scene = null, Dictionary<string, string> settings = null)
    {
        return Launch(script, prefs, scene, settings).Finish();
    }

    /// <summary>
    /// Starts the game and hands it the whole script; Finish waits for it to quit.
    /// </summary>
    public static GameRun Launch(string script, string prefs = null, string scene = null, Dictionary<string, string> settings = null)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet");
        info.ArgumentList.Add(typeof(Program).Assembly.Location);
        if (scene != null) info.ArgumentList.Add(scene);
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.Environment["GAME_PREFS"] = prefs ?? NewPrefs();
        info.Environment["GAME_AD_CONFIG_URL"] = string.Empty;
        if (settings != null)
            foreach (KeyValuePair<string, string> pair in settings) info.Environment[pair.Key] = pair.Value;
        GameRun run = new GameRun();
        run._process = Process.Start(info);
        run._error = run._process.StandardError.ReadToEndAsync();
        run._output = run._process.StandardOutput.ReadToEndAsync();
        run._process.StandardInput.Write(script);
        run._process.StandardInput.Close();
        return run;
    }

    public GameRun Finish()
    {
        if (!_process.WaitForExit(180000)) _process.Kill(true);
        Out = _output.Result;
        Error = _error.Result;
        Lines = new List<string>(Out.Split('\n', StringSplitOptions.RemoveEmptyEntries));
        for (int i = 0; i < Lines.Count; i++) Lines[i] = Lines[i].TrimEnd('\r');
        _process.Dispose();
        return this;
    }

    /// <summary>
    /// True when the lines appear in this order.
    /// </summary>
    public bool InOrder(params string[] lines)
    {
        int at = -1;
        foreach (string line in lines)
        {
            at = IndexOf(line, at + 1);
            if (at < 0) return false;
        }
        return true;
    }

    /// <summary>
    /// The index of the first line equal to line after index from, or -1.
    /// </summary>
    public int IndexOf(string line, int from = 0)
    {
        for (int i = Math.Max(from, 0); i < Lines.Count; i++)
            if (Lines[i] == line) return i;
        return -1;
    }
}
