/*
 * Carries a changed file's path and kind of change, and derives a wildcard pattern from the file's
 * extension.
 */
using System;
using System.IO;

namespace BraviNo.FS.CyvaTor.Common
{
    [Serializable]
    public class FileChangedArgs
    {
        /// <summary>
        /// For "logs\app.config" the pattern is "*.config"; a null file gives just "*".
        /// </summary>
        public string FilePattern
        {
            get
            {
                return "*" + Path.GetExtension(file); //produces "*.[extension]"
            }
        }

        internal WatcherChangeTypes changeType;
        internal string file;

        public FileChangedArgs(string file, WatcherChangeTypes changeType)
        {
            this.file = file;
            this.changeType = changeType;
        }
    }
}
