using System;
using System.IO;
using System.Threading;

namespace BraviNo.Lib
{
    /// <summary>
    /// Settings the programs share, set once at start.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// The synchronization context of the program's UI thread.
        /// </summary>
        public static SynchronizationContext UISynchContext { get; set; }

        /// <summary>
        /// BraviNo's folder under the common application data folder: downloaded releases, backups
        /// and the install log.
        /// </summary>
        public static string ProgramDataFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BraviNo");

        /// <summary>
        /// BraviNo.exe in the folder the program runs from.
        /// </summary>
        public static string BraviNoExe { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BraviNo.exe");
    }
}
