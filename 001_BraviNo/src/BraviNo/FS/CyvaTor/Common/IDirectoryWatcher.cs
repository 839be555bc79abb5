/*
 * Abstract contract for watching one directory: exposes the directory and its file pattern, raises
 * a change event, and has explicit calls to start and stop watching.
 */
using System;
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [Serializable]
    [AbstractClass]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public abstract class IDirectoryWatcher
    {
        public abstract event FileChangedDelegate FileChangedEvent;
        public abstract string FilePattern { get; }
        public abstract System.IO.DirectoryInfo PathInfo { get; }
        public abstract void StartWatch();
        public abstract void StopWatch();
    }
}
