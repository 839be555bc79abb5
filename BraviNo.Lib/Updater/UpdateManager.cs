/*
 * Installs a downloaded release over the program folder. The constructor reads Release.xml if it
 * exists, and IsThereReleaseToInstall also requires at least one other file. The expected order is
 * BackupCurrentFiles, then InstallThisRelease, then RestoreBackupFiles if the install threw, and
 * finally DeleteDownloadedFiles. Paths are recomputed from Global on every access. Progress goes
 * through the BackgroundWorker as text with a percentage of 1, so the worker must report progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace BraviNo.Lib.Updater
{
    /// <summary>
    /// A downloaded release, as its Release.xml describes it.
    /// </summary>
    public class Release
    {
        public string CurrentReleaseVersion { get; set; }
    }

    /// <summary>
    /// Installs the release that waits in the Update folder under Global.ProgramDataFolder (its
    /// Release.xml and its program files) over BraviNo's folder, after a backup in the Backup folder.
    /// </summary>
    public class UpdateManager
    {
        private static string UpdateDir
        {
            get { return Path.Combine(Global.ProgramDataFolder, "Update"); }
        }

        private static string ReleaseFile
        {
            get { return Path.Combine(UpdateDir, "Release.xml"); }
        }

        private static string BraviNoDir
        {
            get { return Path.GetDirectoryName(Global.BraviNoExe); }
        }

        public UpdateManager()
        {
            if (File.Exists(ReleaseFile))
            {
                using (FileStream stream = File.OpenRead(ReleaseFile))
                {
                    // NewRelease stays null when Release.xml is absent.
                    NewRelease = (Release)new XmlSerializer(typeof(Release)).Deserialize(stream);
                }
            }
        }

        public Release NewRelease { get; private set; }

        public bool IsBackupCreated { get; private set; }

        public string BackUpDir
        {
            get { return Path.Combine(Global.ProgramDataFolder, "Backup"); }
        }

        public bool IsThereReleaseToInstall()
        {
            return NewRelease != null && ReleaseFiles().Any();
        }

        private static IEnumerable<string> ReleaseFiles()
        {
            // Searches subfolders too and skips Release.xml by exact path comparison, so only
            // program files are counted and copied.
            return Directory.GetFiles(UpdateDir, "*", SearchOption.AllDirectories).Where(file => file != ReleaseFile);
        }

        public void BackupCurrentFiles(BackgroundWorker worker)
        {
            // Cleared first so a failed backup leaves it false. That tells the caller there is
            // nothing to restore.
            IsBackupCreated = false;
            try
            {
                if (Directory.Exists(BackUpDir))
                {
                    // Removes the previous backup so files no longer in the program folder are not
                    // restored later.
                    Directory.Delete(BackUpDir, true);
                }
                CopyFiles(BraviNoDir, Directory.GetFiles(BraviNoDir, "*", SearchOption.AllDirectories), BackUpDir, worker);
                IsBackupCreated = true;
            }
            catch (Exception e)
            {
                // The error is reported, not thrown, so the caller must check IsBackupCreated.
                worker.ReportProgress(1, "Error: " + e.Message);
            }
        }

        /// <summary>
        /// A failure throws, so the caller can restore the backup.
        /// </summary>
        public void InstallThisRelease(BackgroundWorker worker)
        {
            CopyFiles(UpdateDir, ReleaseFiles(), BraviNoDir, worker);
        }

        public bool RestoreBackupFiles(BackgroundWorker worker)
        {
            try
            {
                // Copies over the current files. A file the release added that the backup lacks
                // stays in place.
                CopyFiles(BackUpDir, Directory.GetFiles(BackUpDir, "*", SearchOption.AllDirectories), BraviNoDir, worker);
                return true;
            }
            catch (Exception e)
            {
                worker.ReportProgress(1, "Error: " + e.Message);
                return false;
            }
        }

        public void DeleteDownloadedFiles()
        {
            // Recursive. Directory.Delete throws if the Update folder is already gone.
            Directory.Delete(UpdateDir, true);
        }

        /// <summary>
        /// Copies the files of fromDir to the same places under toDir, reporting each.
        /// </summary>
        private static void CopyFiles(string fromDir, IEnumerable<string> files, string toDir, BackgroundWorker worker)
        {
            foreach (string file in files)
            {
                // Keeps the path relative to fromDir. From "/opt/b", "/opt/b/lib/x.dll" gives
                // "lib/x.dll", so the copy lands at toDir/lib/x.dll. Files must sit under fromDir
                // spelled exactly as passed.
                string target = Path.Combine(toDir, file.Substring(fromDir.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // The true argument overwrites existing files; missing folders were created just
                // above.
                File.Copy(file, target, true);
                worker.ReportProgress(1, "Copied " + target);
            }
        }
    }
}
