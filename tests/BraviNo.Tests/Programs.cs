using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

// Finds the programs the solution builds and runs them under Mono, as their users do.
internal static class Programs
{
    private static readonly string testBin = System.IO.Path.GetDirectoryName(new Uri(typeof(Programs).Assembly.CodeBase).LocalPath);

    public static string Root
    {
        get
        {
            DirectoryInfo dir = new DirectoryInfo(testBin);
            while (!File.Exists(System.IO.Path.Combine(dir.FullName, "BraviNo.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    /// <summary>Waits up to the given time (five seconds by default) for the condition to hold, and says whether it did.</summary>
    public static bool WaitUntil(Func<bool> condition, int milliseconds = 5000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.ElapsedMilliseconds > milliseconds) return false;
            Thread.Sleep(50);
        }
        return true;
    }

    /// <summary>The program built in the same configuration as the tests.</summary>
    public static string Path(string projectFolder, string exe)
    {
        string configuration = new DirectoryInfo(testBin).Parent.Name;
        return System.IO.Path.Combine(Root, projectFolder, "bin", configuration, "net48", exe);
    }
}

/// <summary>A program started under Mono whose output lines are collected as they come.</summary>
internal sealed class StartedProgram : IDisposable
{
    private readonly Process process;
    private readonly List<string> lines;

    private StartedProgram(Process process, List<string> lines)
    {
        this.process = process;
        this.lines = lines;
    }

    public static StartedProgram Start(string exe, string arguments, List<string> lines)
    {
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = System.IO.Path.GetDirectoryName(exe)
        };
        Process process = new Process { StartInfo = info };
        DataReceivedEventHandler collect = (sender, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
        process.OutputDataReceived += collect;
        process.ErrorDataReceived += collect;
        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return new StartedProgram(process, lines);
    }

    /// <summary>Runs a program to its end and returns all that it printed.</summary>
    public static string Run(string exe, string arguments)
    {
        List<string> lines = new List<string>();
        using (StartedProgram program = Start(exe, arguments, lines))
        {
            if (program.process.WaitForExit(120000))
            {
                program.process.WaitForExit();
            }
            return program.Output;
        }
    }

    public string Output
    {
        get { lock (lines) return string.Join("\n", lines); }
    }

    public bool WaitFor(Func<bool> condition, int milliseconds = 10000)
    {
        return Programs.WaitUntil(() => { lock (lines) return condition(); }, milliseconds);
    }

    public void Dispose()
    {
        if (!process.HasExited)
        {
            process.Kill();
        }
        process.WaitForExit();
    }
}
