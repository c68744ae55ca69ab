using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Runs the player program with a script of commands on its standard input, as a user does.
/// </summary>
public static class GamePlayer
{
    /// <summary>
    /// Runs the commands (one a line) and returns what the player printed; a logged exception fails
    /// the test.
    /// </summary>
    public static string Run(params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "UnityPlayer.dll")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using Process process = Process.Start(info);
        var error = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.DoesNotContain("Exception:", error.Result);
        return output;
    }

    /// <summary>
    /// The screen printed by the last show.
    /// </summary>
    public static string LastScreen(string output)
    {
        return output.Substring(output.LastIndexOf("> show", StringComparison.Ordinal));
    }

    /// <summary>
    /// What was printed after the last echo of the command.
    /// </summary>
    public static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command, StringComparison.Ordinal));
    }

    /// <summary>
    /// The x and y of a world object in a screen.
    /// </summary>
    public static (float x, float y) Position(string screen, string path)
    {
        Match m = Regex.Match(screen, "  " + Regex.Escape(path) + @" pos=\(([-\d.]+), ([-\d.]+)");
        Assert.True(m.Success, path + " is not on the screen");
        return (float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture),
            float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Commands that clear stages 1 to count from the stage list, each with perfect goals, ending on
    /// the stage list.
    /// </summary>
    public static string[] ClearStages(int count)
    {
        int[] goals = { 1, 3, 1, 2, 2, 2 };
        return new[] { "click StageBtn" }.Concat(Enumerable.Range(1, count).SelectMany(stage =>
            new[] { "click Stage" + stage.ToString("00"), "click PlayBtn" }
            .Concat(Enumerable.Repeat(new[] { "wait 0.5", "hit NetUp", "hit NetDown" }, goals[stage - 1]).SelectMany(c => c))
            .Concat(new[] { "wait 3", "click StageBtn" }))).ToArray();
    }
}
