/*
 * Runs the console program as a separate process against a sample service and compares what it
 * prints. The fixture starts the service once per test class on a free loopback port and waits for
 * its ready line. Each test writes its scripts and project files into its own temp folder. Console
 * quotes every argument and returns the program's output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>The sample-service stand-in (stubs/SampleService), started once for the console tests.</summary>
public sealed class SampleServiceFixture : IDisposable
{
    private readonly StartedProgram service;
    public readonly string Url;

    public SampleServiceFixture()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        // The listener only reserves a free port number; it is released so the service can bind
        // it.
        free.Stop();
        Url = "http://127.0.0.1:" + port + "/SampleService";
        List<string> lines = new List<string>();
        service = StartedProgram.Start(Programs.Path("stubs/SampleService", "SampleService.exe"), port.ToString(), lines);
        // Waits for the service's ready line; if it never appears, the fixture fails with whatever
        // the service printed.
        if (!service.WaitFor(() => lines.Exists(l => l.StartsWith("Sample service listening"))))
        {
            throw new InvalidOperationException("The sample service did not start: " + service.Output);
        }
    }

    public void Dispose()
    {
        service.Dispose();
    }
}

// The console (007) as its users run it: BraviNoConsole.exe under Mono, against the stand-in.
public class ConsoleTests : IClassFixture<SampleServiceFixture>, IDisposable
{
    private readonly SampleServiceFixture service;
    private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bravino-console-" + Guid.NewGuid().ToString("N"))).FullName;

    public ConsoleTests(SampleServiceFixture service)
    {
        this.service = service;
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private string WriteFile(string name, string text)
    {
        string file = Path.Combine(dir, name);
        File.WriteAllText(file, text);
        return file;
    }

    private static string Console(params string[] args)
    {
        // Each argument is wrapped in quotes so paths with spaces stay whole.
        return StartedProgram.Run(Programs.Path("007_BraviNoConsole", "BraviNoConsole.exe"), string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
    }

    private string CallingScript()
    {
        // Calls two operations on the first client and prints how many clients were loaded.
        return WriteFile("calls.py", "print('sum=%d' % proxies[0].Add(20, 22))\nprint(proxies[0].Greet('Ada'))\nprint('clients=%d' % len(proxies))\n");
    }

    [Fact]
    public void ScriptWithUrls_CallsTheServicesOperations()
    {
        // The same URL given twice loads its client twice, hence clients=2.
        Assert.Equal("sum=42\nHello, Ada!\nclients=2", Console(CallingScript(), service.Url, service.Url));
    }

    [Fact]
    public void ScriptWithProject_CallsTheServicesItLists()
    {
        string project = WriteFile("calc.bravinoproject.xml", "<BraviNoProject><Service Url=\"" + service.Url + "\" /></BraviNoProject>");
        Assert.Equal("sum=42\nHello, Ada!\nclients=1", Console(CallingScript(), project));
    }

    [Fact]
    public void LoadFailures_AreReportedAndTheScriptDoesNotRun()
    {
        string output = Console(CallingScript(), service.Url, "http://127.0.0.1:1/Nothing");
        Assert.StartsWith("Unable to load the service at http://127.0.0.1:1/Nothing: ", output);
        // Loading stops at the failing URL, and the script never runs.
        Assert.DoesNotContain("sum=", output);

        string empty = WriteFile("empty.bravinoproject.xml", "<BraviNoProject />");
        // A project with no Service element is reported, and nothing else is printed.
        Assert.Equal(empty + " names no service.", Console(CallingScript(), empty));
    }

    [Fact]
    public void ScriptError_IsPrintedAsATracebackAndEndsTheRun()
    {
        string script = WriteFile("fails.py", "print(proxies[0].Add(1, 1))\nraise ValueError('bad input')\nprint('after')\n");
        string output = Console(script, service.Url);
        // Output printed before the raise comes first, then the traceback, and the script stops at
        // the error.
        Assert.StartsWith("2\nTraceback (most recent call last):", output);
        Assert.EndsWith("ValueError: bad input", output.TrimEnd());
        Assert.DoesNotContain("after", output);
    }

    [Fact]
    public void ArgumentChecks_PrintWhyAndUsage()
    {
        string script = CallingScript();
        Assert.StartsWith("BraviNoConsole.exe requires at least 2 parameters.", Console(script));
        // The extension check is case-sensitive: .PY is rejected.
        Assert.StartsWith("At the moment, only IronPython (v2.6) Scripts (*.py) are supported.", Console(WriteFile("calls.PY", ""), service.Url));
        Assert.StartsWith("File " + Path.Combine(dir, "missing.py") + " does not exist!", Console(Path.Combine(dir, "missing.py"), service.Url));
        string notXml = WriteFile("broken.bravinoproject.xml", "<BraviNoProject>");
        Assert.StartsWith(notXml + " is not a valid XML file.", Console(script, notXml));
        string misnamed = WriteFile("calc.xml", "<BraviNoProject><Service Url=\"" + service.Url + "\" /></BraviNoProject>");
        string output = Console(script, misnamed);
        Assert.StartsWith(misnamed + " does not end with *.bravinoproject.xml", output);
        Assert.Contains("sum=42", output);
        // A project file without the expected suffix is still loaded and run, but the warning and
        // the usage line are printed as well.
        Assert.Contains("USAGE : BraviNoConsole.exe <Script file> <Url> [Other urls]", output);
    }
}
