using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Starts the built example (Example.dll beside the test assembly) as its own process with a data
/// folder and seed 1, types the commands on its standard input and returns what it printed.
/// </summary>
public static class GameProcess
{
    /// <summary>A fresh, empty data folder.</summary>
    public static string NewData()
    {
        var dir = Path.Combine(Path.GetTempPath(), "circus-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Runs the game on data (a fresh folder when null) with the commands (one per line).</summary>
    public static string Run(string commands, string data = null, string extraArgs = "", int timeoutSeconds = 180)
    {
        var dll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
        var psi = new ProcessStartInfo("dotnet", $"\"{dll}\" --data \"{data ?? NewData()}\" --seed 1 {extraArgs}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        var output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        p.StandardInput.Close();
        if (!p.WaitForExit(timeoutSeconds * 1000))
        {
            p.Kill(true);
            throw new TimeoutException("game did not end:\n" + output.Result);
        }
        return output.Result + err.Result;
    }

    /// <summary>The boot up to the game running: welcome popup closed, first tutorial read.</summary>
    public const string Boot = "wait 8; click btn_BootWelcomeDone; wait 1; click btn_Continue; wait 0.1; click btn_Continue; wait 0.1; " +
                               "click btn_Continue; wait 0.5; ";

    /// <summary>Moves the saved exit time back, as if the game had been away seconds longer.</summary>
    public static void AwayFor(string data, double seconds)
    {
        var prefs = Path.Combine(data, "playerprefs.json");
        var json = File.ReadAllText(prefs);
        var bye = Regex.Match(json, "\"byeTime\": \"([\\d.]+)\"").Groups[1].Value;
        File.WriteAllText(prefs, json.Replace(bye, (double.Parse(bye, CultureInfo.InvariantCulture) - seconds).ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>The command repeated n times.</summary>
    public static string Times(int n, string command) => string.Concat(System.Linq.Enumerable.Repeat(command + "; ", n));

    /// <summary>The number printed right after the first occurrence of text.</summary>
    public static double Num(string output, string text) =>
        double.Parse(Regex.Match(output, Regex.Escape(text) + @"([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

    /// <summary>Asserts that the parts are printed in this order; returns the output after the last one.</summary>
    public static string InOrder(string output, params string[] parts)
    {
        int at = 0;
        foreach (var p in parts)
        {
            int i = output.IndexOf(p, at, StringComparison.Ordinal);
            if (i < 0) throw new Xunit.Sdk.XunitException($"'{p}' not printed (in this order):\n{output}");
            at = i + p.Length;
        }
        return output.Substring(at);
    }
}
