/*
 * Runs the updater against a throwaway folder tree. The constructor points Global's program-data
 * folder and BraviNo.exe path into a fresh temporary root. Each test writes old program files and
 * a staged release under data/Update, drives UpdateManager and Helper, and checks the resulting
 * file contents. A shared BackgroundWorker collects progress messages into a list, which the last
 * test inspects. Dispose deletes the whole root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using BraviNo.Lib;
using BraviNo.Lib.Updater;
using BraviNo.Utils;
using Xunit;

// The updater's job (006) through UpdateManager and Helper, in the order MainWindow calls them,
// with BraviNo's folder and its program-data folder in a temporary folder.
public class UpdaterTests : IDisposable
{
    /// <summary>
    /// The GUID gives each test instance its own root, because xUnit creates a new instance for
    /// every test.
    /// </summary>
    private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bravino-update-" + Guid.NewGuid().ToString("N"))).FullName;
    private readonly string program;
    private readonly List<string> progress = new List<string>();
    private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };

    public UpdaterTests()
    {
        program = Path.Combine(root, "program");
        Global.ProgramDataFolder = Path.Combine(root, "data");
        Global.BraviNoExe = Path.Combine(program, "BraviNo.exe");
        // ProgressChanged can be raised on another thread, so additions to the list are locked,
        // and each message is cast to a string.
        worker.ProgressChanged += (sender, e) => { lock (progress) progress.Add((string)e.UserState); };
    }

    public void Dispose()
    {
        Directory.Delete(root, true);
    }

    /// <summary>
    /// Creates any missing parent folders, so nested paths like program/lib/Core.dll can be written
    /// directly.
    /// </summary>
    private void Write(string file, string text)
    {
        string path = Path.Combine(root, file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    private string Read(string file)
    {
        return File.ReadAllText(Path.Combine(root, file));
    }

    private void WriteRelease(params string[] files)
    {
        // Each staged file contains "new " plus its relative path, so lib/Core.dll is expected to
        // install as "new lib/Core.dll".
        Write("data/Update/Release.xml", "<Release><CurrentReleaseVersion>2.1.0</CurrentReleaseVersion></Release>");
        foreach (string file in files)
        {
            Write("data/Update/" + file, "new " + file);
        }
    }

    [Fact]
    public void Update_BacksUpInstallsTheReleaseAndClearsBakFiles()
    {
        Write("program/BraviNo.exe", "old exe");
        Write("program/BraviNo.exe.config", "old config");
        Write("program/lib/Core.dll", "old core");
        Write("program/notes.bak", "old notes");
        WriteRelease("BraviNo.exe", "lib/Core.dll");

        Assert.True(new UpdateManager().IsThereReleaseToInstall());
        UpdateManager manager = new UpdateManager();
        manager.BackupCurrentFiles(worker);
        Assert.True(manager.IsBackupCreated);
        Assert.Equal("old core", File.ReadAllText(Path.Combine(manager.BackUpDir, "lib", "Core.dll")));
        manager.InstallThisRelease(worker);
        Assert.Equal("2.1.0", manager.NewRelease.CurrentReleaseVersion);
        Assert.Equal("new BraviNo.exe", Read("program/BraviNo.exe"));
        Assert.Equal("new lib/Core.dll", Read("program/lib/Core.dll"));
        Assert.Equal("old config", Read("program/BraviNo.exe.config"));
        Assert.False(File.Exists(Path.Combine(program, "Release.xml")));

        Helper.FilesDelete(Path.GetDirectoryName(Global.BraviNoExe), "*.bak");
        // Only the exe and its config remain as files: notes.bak was deleted, Release.xml never
        // reached the program folder, and lib is a directory.
        Assert.Equal(new[] { "BraviNo.exe", "BraviNo.exe.config" }, Array.ConvertAll(Directory.GetFiles(program), Path.GetFileName));
    }

    [Fact]
    public void FailedInstall_IsUndoneByRestoringTheBackup()
    {
        Write("program/BraviNo.exe", "old exe");
        // Here lib is a file, not a folder, so installing lib/Core.dll has to fail after the
        // backup.
        Write("program/lib", "old lib");
        WriteRelease("BraviNo.exe", "lib/Core.dll");

        UpdateManager manager = new UpdateManager();
        manager.BackupCurrentFiles(worker);
        Assert.ThrowsAny<Exception>(() => manager.InstallThisRelease(worker));
        Assert.True(manager.RestoreBackupFiles(worker));
        Assert.Equal("old exe", Read("program/BraviNo.exe"));
        Assert.Equal("old lib", Read("program/lib"));

        manager.DeleteDownloadedFiles();
        Assert.False(new UpdateManager().IsThereReleaseToInstall());
    }

    [Fact]
    public void BackupAndRestoreFailures_AreReportedNotThrown()
    {
        // A Release.xml with no files counts as nothing to install.
        WriteRelease();
        Assert.False(new UpdateManager().IsThereReleaseToInstall());

        UpdateManager manager = new UpdateManager();
        manager.BackupCurrentFiles(worker);
        Assert.False(manager.IsBackupCreated);
        Assert.False(manager.RestoreBackupFiles(worker));
        // Waits for both the backup and restore messages, because progress may be reported
        // asynchronously.
        Programs.WaitUntil(() => progress.Count >= 2);
        Assert.Equal(2, progress.FindAll(line => line.StartsWith("Error: ")).Count);
    }
}
