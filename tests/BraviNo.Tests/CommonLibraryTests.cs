/*
 * Tests the F# common library through its public calls. Each test gets a fresh temp folder,
 * created by the field initializer and removed in Dispose. Behaviour that depends on timing, such
 * as watcher debounce and queue shutdown, is checked with fixed sleeps. Task wraps a C# action as
 * the optional F# unit function the queue takes. Some tests touch the machine itself: the registry
 * test writes under HKLM, and others read performance counters, open loopback sockets and inspect
 * the test process's own file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BraviNo.FS.CyvaTor.Common;
using Microsoft.FSharp.Core;
using Microsoft.Win32;
using Xunit;

// The common library (001) and its resources (002), through their public calls.
public class CommonLibraryTests : IDisposable
{
    private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bravino-test-" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose()
    {
        Utils.fileDeleteAll(dir, true);
        // fileDeleteAll clears the files, and the recursive Delete removes the folders left
        // behind.
        Directory.Delete(dir, true);
    }

    private static FSharpOption<FSharpFunc<Unit, Unit>> Task(Action action)
    {
        // Returning null yields F# unit; Some marks the option as holding a task.
        return FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ => { action(); return null; }));
    }

    [Fact]
    public void Watcher_RaisesOneEventASecondAfterABurst_AndIgnoresDatabaseFiles()
    {
        IDirectoryWatcher watcher = Watcher.watcherForFile(dir, "*.*");
        List<string> patterns = new List<string>();
        watcher.FileChangedEvent += (sender, args) => { lock (patterns) patterns.Add(args.FilePattern); };
        watcher.StartWatch();
        for (int i = 0; i < 3; i++)
        {
            File.AppendAllText(Path.Combine(dir, "notes.txt"), "line\n");
            File.AppendAllText(Path.Combine(dir, "data.db"), "row\n");
            File.AppendAllText(Path.Combine(dir, "data.db-journal"), "row\n");
            Thread.Sleep(100);
        }
        // 300 ms after the burst, no event may have fired yet, so events wait for writes to
        // settle.
        Thread.Sleep(300);
        Assert.Empty(patterns);
        Thread.Sleep(2000);
        watcher.StopWatch();
        // Three bursts of writes collapse into one event reported as "*.txt"; .db and .db-journal
        // writes produce none.
        Assert.Equal(new[] { "*.txt" }, patterns);
    }

    [Fact]
    public void Watcher_Streams_PassHostConfigAssembliesAndConfigsOnly()
    {
        IDirectoryWatcher watcher = Watcher.watcherForFile(dir, "*.*");
        List<string> host = new List<string>(), assemblies = new List<string>(), configs = new List<string>();
        Watcher.getHostConfigFileChangedEvent(watcher).Subscribe(new Recorder(host));
        Watcher.getAssemblyChangedEvent(watcher).Subscribe(new Recorder(assemblies));
        Watcher.getConfigFileChangedEvent(watcher).Subscribe(new Recorder(configs));
        watcher.StartWatch();
        foreach (string name in new[] { "Host.config", "app.config", "Plugin.dll", "Tool.exe", "readme.txt", "gone.config" })
        {
            File.WriteAllText(Path.Combine(dir, name), "x");
            File.AppendAllText(Path.Combine(dir, name), "y");
        }
        File.Delete(Path.Combine(dir, "gone.config"));
        Thread.Sleep(2500);
        watcher.StopWatch();
        Assert.Equal(new[] { "*.config" }, host);
        Assert.Equal(new[] { "*.dll", "*.exe" }, Sorted(assemblies));
        // Each stream receives only its file kinds, and readme.txt reaches none. Assemblies are
        // sorted because .dll and .exe events may arrive in either order.
        Assert.Equal(new[] { "*.config", "*.config" }, configs);
    }

    private static List<string> Sorted(List<string> list)
    {
        list.Sort(StringComparer.Ordinal);
        return list;
    }

    private sealed class Recorder : IObserver<FileChangedArgs>
    {
        private readonly List<string> seen;
        public Recorder(List<string> seen) { this.seen = seen; }
        public void OnNext(FileChangedArgs value) { lock (seen) seen.Add(value.FilePattern); }
        public void OnError(Exception error) { }
        public void OnCompleted() { }
    }

    [Fact]
    public void QueuedTasks_ShutdownWithWaitRunsAllQueued_AndAThrowingTaskDoesNotStopTheWorker()
    {
        IQueuedTasks pool = QueuedTasks.queue(1, true);
        // A pool has no available worker until Start.
        Assert.False(pool.HasAvailableWorker);
        pool.Start();
        Assert.True(pool.HasAvailableWorker);
        int done = 0;
        pool.AddTask(Task(() => { throw new InvalidOperationException("task fails"); }));
        for (int i = 0; i < 5; i++)
        {
            pool.AddTask(Task(() => { Thread.Sleep(20); Interlocked.Increment(ref done); }));
        }
        pool.Shutdown(true);
        // The first task throws, yet the single worker still runs the other five before
        // Shutdown(true) returns.
        Assert.Equal(5, done);
        Assert.False(pool.HasAvailableWorker);
    }

    [Fact]
    public void QueuedTasks_ShutdownWithoutWaitReturnsAtOnce_AndAbortDropsQueuedTasks()
    {
        IQueuedTasks pool = QueuedTasks.queue(2, true);
        pool.Start();
        int done = 0;
        for (int i = 0; i < 4; i++)
        {
            pool.AddTask(Task(() => { Thread.Sleep(300); Interlocked.Increment(ref done); }));
        }
        pool.Shutdown(false);
        // Shutdown(false) returns while the workers are still busy, yet all four queued tasks
        // still finish.
        Assert.True(pool.HasAvailableWorker);
        Programs.WaitUntil(() => !pool.HasAvailableWorker);
        Assert.Equal(4, done);

        IQueuedTasks aborted = QueuedTasks.queue(1, true);
        aborted.Start();
        bool started = false, laterRan = false;
        // This task blocks the only worker forever, so the second task can only run if Abort fails
        // to drop it.
        aborted.AddTask(Task(() => { started = true; Thread.Sleep(Timeout.Infinite); }));
        aborted.AddTask(Task(() => laterRan = true));
        Programs.WaitUntil(() => started);
        aborted.Abort();
        Programs.WaitUntil(() => !aborted.HasAvailableWorker);
        Assert.False(aborted.HasAvailableWorker);
        Assert.False(laterRan);
    }

    [Fact]
    public void FileCalls_DeleteReadOnlyFilesInAllFolders_AndToTheRecycleBin()
    {
        string sub = Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName;
        string top = Path.Combine(dir, "top.txt"), inner = Path.Combine(sub, "inner.txt");
        File.WriteAllText(top, "x");
        File.WriteAllText(inner, "x");
        File.SetAttributes(inner, FileAttributes.ReadOnly);
        Utils.fileDeleteAll(dir, false);
        Assert.False(File.Exists(top));
        // With false, the read-only file in the subfolder survives.
        Assert.True(File.Exists(inner));
        Utils.fileDeleteAll(dir, true);
        Assert.False(File.Exists(inner));
        // With true the read-only file is deleted as well, but folders are kept.
        Assert.True(Directory.Exists(sub));

        // A file that does not exist counts as deleted.
        Assert.True(Utils.tryDeleteFile(Path.Combine(dir, "missing.txt")));
        File.WriteAllText(top, "x");
        File.WriteAllText(inner, "x");
        Utils.fileDeleteAllToRecycleBin(dir, true);
        Assert.False(File.Exists(top));
        // The recycle-bin call removes the subfolder too.
        Assert.False(Directory.Exists(sub));
    }

    [Fact]
    public void XmlCalls_ReadCheckAndPrintXml()
    {
        string file = Path.Combine(dir, "a.xml");
        // A missing file, like malformed XML, gives None, which is null in C#.
        Assert.Null(Utils.tryGetXml(new FileInfo(file)));
        File.WriteAllText(file, "<a><b/></a>");
        Assert.Equal("a", Utils.tryGetXml(new FileInfo(file)).Value.DocumentElement.Name);
        File.WriteAllText(file, "<a><b></a>");
        Assert.Null(Utils.tryGetXml(new FileInfo(file)));
        Assert.Null(Utils.tryGetXml2("<a><b></a>"));
        Assert.Null(Utils.tryGetXml2(""));
        // Leading spaces and inner whitespace are kept in the parsed document.
        Assert.Equal(" <a> x </a>", Utils.tryGetXml2(" <a> x </a>").Value.OuterXml);

        const string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header/><s:Body>{0}</s:Body></s:Envelope>";
        Assert.True(Utils.isSoapFault(string.Format(soap, "<s:Fault><faultcode>s:Client</faultcode></s:Fault>")));
        Assert.False(Utils.isSoapFault(string.Format(soap, "<AddResponse xmlns=\"urn:x\"><r>5</r></AddResponse>")));
        // A Fault under Body counts with or without namespaces; text that is not XML is simply not
        // a fault.
        Assert.True(Utils.isSoapFault("<Envelope><Body><Fault/></Body></Envelope>"));
        Assert.False(Utils.isSoapFault("not xml"));

        // Serialized without an XML declaration or namespace attributes.
        Assert.Equal("<Point><X>3</X></Point>", Utils.serialize<Point>(new Point { X = 3 }));
        string expected = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<a id=\"1\">\n  <b>x</b>\n</a>";
        Assert.Equal(expected, Utils.xmlPrettryPrintUTF8.Invoke("<a id=\"1\"><b>x</b></a>").Replace("\r\n", "\n"));
        // The browser form drops the input's own whitespace and then indents like the pretty
        // printer. Line endings are normalized because the output uses CRLF.
        Assert.Equal(expected, Utils.convertXmlForBrowserUTF8.Invoke("<a id=\"1\">  <b>x</b>\n</a>").Replace("\r\n", "\n"));
    }

    public class Point
    {
        public int X;
    }

    [Fact]
    public void NamesAndChecksums()
    {
        // CBF43926 is the standard CRC-32 check value of "123456789", in uppercase hex.
        Assert.Equal("CBF43926", Utils.computeCrc("123456789"));
        Assert.Equal("Orders-" + Utils.computeCrc("Orders"), Utils.getTableName("Orders"));
        // A character the encoding lacks hashes as '?'.
        Assert.Equal(Utils.computeCrc("Caf?"), Utils.computeCrc("Café"));
        // Two uppercase digits per byte; null gives an empty string.
        Assert.Equal("0AFF", Utils.toHex(new byte[] { 0x0A, 0xFF }));
        Assert.Equal("", Utils.toHex(null));
        Dictionary<string, string> parts = Utils.parseAssemblyQualifiedName("My.Type, My.Assembly, Version=1.2.0.0, Culture=neutral");
        Assert.Equal("My.Type", parts["Type"]);
        Assert.Equal("My.Assembly", parts["Assembly"]);
        Assert.Equal("1.2.0.0", parts["Version"]);
        Assert.Equal("neutral", parts["Culture"]);
        // Commas inside the [[...]] generic argument do not split the name.
        parts = Utils.parseAssemblyQualifiedName("System.Collections.Generic.List`1[[System.Int32, mscorlib, Version=4.0.0.0]], mscorlib, Version=4.0.0.0");
        Assert.Equal("System.Collections.Generic.List`1[[System.Int32, mscorlib, Version=4.0.0.0]]", parts["Type"]);
        Assert.Equal("mscorlib", parts["Assembly"]);
    }

    [Fact]
    public void RuntimeFacts_DescribeTheRunningProgram()
    {
        string program = Path.Combine(Utils.exePath, Utils.exeName);
        Assert.True(File.Exists(program), program);
        string fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(program).FileVersion;
        Assert.Equal(fileVersion.Substring(0, fileVersion.LastIndexOf('.')), Utils.currentAssemblyVersion);
        Assert.StartsWith("v", Utils.curDotNetRuntime);
        Assert.False(string.IsNullOrEmpty(Utils.MacIP.Instance.Get()));
        Assert.True(Utils.hasPermissionToFile(program));
        Assert.False(Utils.hasPermissionToFile("/sys/kernel/uevent_seqnum"));
        // The log name starts with the prefix and the current year-month.
        Assert.StartsWith("UnhandledException-" + DateTime.Now.ToString("yyyy-MM"), Constants.unhandledExcLog);
        Assert.Same(Constants.globalSqliteLock, Constants.globalSqliteLock);

        DateTime now = Utils.toDateTime.Invoke(Utils.dtNowString());
        // Formatting now and parsing it back must land within five seconds.
        Assert.InRange((DateTime.Now - now).TotalSeconds, 0, 5);
        Assert.Equal(new DateTime(2026, 3, 1, 14, 5, 0), Utils.toLicenseDateTime.Invoke("2026-03-01 14:05"));
        // License times use year-month-day hour:minute; a slash form throws FormatException.
        Assert.Throws<FormatException>(() => Utils.toLicenseDateTime.Invoke("01/03/2026"));

        int calls = 0;
        FSharpFunc<int, int> square = Utils.memoize(FSharpFunc<int, int>.FromConverter(x => { calls++; return x * x; }));
        // 49 + 49 - 49 = 49, so both calls returned 49, and calls == 1 shows the second call came
        // from the cache.
        Assert.Equal(49, square.Invoke(7) + square.Invoke(7) - 49);
        Assert.Equal(1, calls);
        Utils.swallow(FSharpFunc<Unit, Unit>.FromConverter(_ => { throw new InvalidOperationException(); }));
    }

    [Fact]
    public void RegexCache_CompilesEachPatternOnce()
    {
        Assert.Same(RegexCache.getRegex.Invoke("a+b"), RegexCache.getRegex.Invoke("a+b"));
        Assert.Matches(RegexCache.getRegex.Invoke("a+b"), "xaab");
        // An invalid pattern throws ArgumentException on every call; nothing is cached for it.
        Assert.Throws<ArgumentException>(() => RegexCache.getRegex.Invoke("(a"));
    }

    [Fact]
    public void TcpPort_IsTakenWhileAConnectionUsesIt()
    {
        // Port 0 lets the system choose a free port, which is read back from the endpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        using (TcpClient client = new TcpClient())
        {
            client.Connect(IPAddress.Loopback, port);
            using (TcpClient accepted = listener.AcceptTcpClient())
            {
                // While an accepted connection uses the port, it is reported as taken.
                Assert.False(TcpPortOps.Port.IsAvailable(port));
            }
        }
        listener.Stop();
        Assert.True(TcpPortOps.Port.IsAvailable(1));
    }

    [Fact]
    public void FrameworkReader_ReadsVersionsFromTheRegistry()
    {
        const string ndp = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP";
        using (RegistryKey v35 = Registry.LocalMachine.CreateSubKey(ndp + "\\v3.5"))
        using (RegistryKey full = Registry.LocalMachine.CreateSubKey(ndp + "\\v4\\Full"))
        using (RegistryKey v2 = Registry.LocalMachine.CreateSubKey(ndp + "\\v2.0.50727"))
        {
            v35.SetValue("Install", 1);
            full.SetValue("Install", 1);
            full.SetValue("Version", "4.8.03761");
            v2.SetValue("Install", 0);
        }
        try
        {
            // The versions come back in ascending order, v4\Full reports its Version value, and
            // the key with Install 0 is left out.
            Assert.Equal(new[] { new Version(3, 5), new Version("4.8.03761") }, FrameworkReaderOps.instance.GetInstalledNetVersions());
            Assert.True(FrameworkReaderOps.instance.IsFramework35Installed());
            Assert.True(FrameworkReaderOps.instance.IsFramework4Installed());
        }
        finally
        {
            // Deletes the whole NDP subtree so the next run starts without these keys.
            Registry.LocalMachine.DeleteSubKeyTree(ndp);
        }
    }

    [Fact]
    public void PerfCounters_ListCategories_ButMonoGivesNoCategoryType()
    {
        System.Diagnostics.PerformanceCounterCategory[] categories = PerfCountersOps.instance.GetAllCategories();
        Assert.NotEmpty(categories);
        for (int i = 1; i < categories.Length; i++)
        {
            // Categories are sorted by ordinal name comparison.
            Assert.True(string.CompareOrdinal(categories[i - 1].CategoryName, categories[i].CategoryName) <= 0);
        }
        Exception e = Assert.Throws<Exception>(() => PerfCountersOps.instance.GetCounters(categories[0], ""));
        Assert.Equal("Unknown counter category!", e.Message);
        // An unknown service name yields no categories rather than an error.
        Assert.Empty(WCFPerfCountersOps.reader("Calculator").GetServiceModelCategories());
    }

    [Fact]
    public void Notifier_ReportsWhenNoMailClientOpens()
    {
        Exception e = Assert.Throws<Exception>(() => Notifier.sendEmailUsingClient("dev@example.com", "Hello & bye", null));
        Assert.StartsWith("Unable to launch the default email client. ", e.Message);
    }

    [Fact]
    public void ReflectionHelper_FindsGenericBasesAndAttributedInterfaces()
    {
        Assert.True(ReflectionHelper.isTypeDerivedFromGenericType(typeof(IntList), typeof(List<>)));
        Assert.False(ReflectionHelper.isTypeDerivedFromGenericType(typeof(IntList), typeof(Dictionary<,>)));
        Type[] found = ReflectionHelper.getIfHasAttribute<System.ComponentModel.DescriptionAttribute>(new[] { typeof(IMarked), typeof(IPlain), typeof(MarkedClass) });
        Assert.Equal(new[] { typeof(IMarked) }, found);
        Assert.Equal(typeof(System.Text.StringBuilder), ReflectionHelper.findType("System.Text.StringBuilder"));
        Assert.Equal(typeof(IntList), ReflectionHelper.findType(typeof(IntList).FullName));
        // findType also finds nested test types by their FullName and gives null for an unknown
        // name.
        Assert.Null(ReflectionHelper.findType("No.Such.Type"));
    }

    private class IntList : List<int> { }
    [System.ComponentModel.Description("marked")] private interface IMarked { }
    private interface IPlain { }
    [System.ComponentModel.Description("marked")] private class MarkedClass { }
}
