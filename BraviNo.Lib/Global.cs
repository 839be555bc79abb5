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
    }
}
