/*
 * Runs each common-library feature once against a throwaway temp folder and prints what happens: a
 * watcher over a burst of writes, a two-worker task queue, the two XML formatters, then the error
 * tracker. The steps run in sequence, and each sleep gives a background component time to act
 * before the next step or exit.
 */
using System;
using System.IO;
using System.Threading;
using BraviNo.FS.CyvaTor.Common;
using BraviNo.Lib.ErrorTracking;
using Microsoft.FSharp.Core;

// Shows the common library: a folder watcher, a pool of worker threads and the XML helpers; then
// the error tracker, which App.config turns on.
internal static class Program
{
    private static void Main()
    {
        string dir = Path.Combine(Path.GetTempPath(), "bravino-example-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);

        IDirectoryWatcher watcher = Watcher.watcherForFile(dir, "*.*");
        watcher.FileChangedEvent += (sender, args) => Console.WriteLine("Watcher: a " + args.FilePattern + " file changed");
        watcher.StartWatch();
        Console.WriteLine("Writing notes.txt three times in a burst...");
        for (int i = 0; i < 3; i++)
        {
            File.AppendAllText(Path.Combine(dir, "notes.txt"), "line\n");
            Thread.Sleep(100);
        }
        // The tests show the watcher reports about a second after the last write of a burst, so
        // two seconds is enough to see the single event.
        Thread.Sleep(2000);
        watcher.StopWatch();

        IQueuedTasks pool = QueuedTasks.queue(2, true);
        pool.Start();
        for (int i = 1; i <= 3; i++)
        {
            // A per-iteration copy, so each task prints its own number rather than the loop's
            // final value.
            int n = i;
            pool.AddTask(FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ =>
            {
                // Prints only the part of the worker thread's name before the first '-'.
                Console.WriteLine("Task " + n + " ran on " + Thread.CurrentThread.Name.Split('-')[0]);
                // F# unit is represented as null, so a unit-returning function returns null here.
                return null;
            })));
        }
        // Passing true makes Shutdown wait until the queued tasks have run.
        pool.Shutdown(true);

        string xml = "<order id=\"7\"><item>tea</item><item>milk</item></order>";
        Console.WriteLine("Pretty-printed:\n" + Utils.xmlPrettryPrintUTF8.Invoke(xml));
        Console.WriteLine("For the browser:\n" + Utils.convertXmlForBrowserUTF8.Invoke(xml));

        // Empties the folder first, because Directory.Delete without recursion needs an empty
        // directory.
        Utils.fileDeleteAll(dir, true);
        Directory.Delete(dir);

        ErrorTracker.Version = "1.0";
        ErrorTracker.Email = "dev@example.com";
        ErrorTracker.Company = "Example Ltd";
        ErrorTracker.Start();
        ErrorTracker.SendError("First example error");
        ErrorTracker.SendError("Second example error");
        Console.WriteLine("Sent two errors to the tracker; they reach the error service at its first tick, in about a minute...");
        // Slightly over a minute, so the process is still alive at the tracker's first tick.
        Thread.Sleep(62000);
        Console.WriteLine("Done.");
    }
}
