/*
 * Implements IDirectoryWatcher with a path, a file pattern, an F# event, a DelayedTrigger and a
 * FileSystemWatcher, all passed in through the constructor. Subscriptions go straight to the held
 * event, so handlers added before StartWatch are kept. StartWatch passes these objects and the
 * watcher itself to Watcher.WireWatcherEvents. StopWatch disposes the file system watcher and then
 * stops the trigger.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace BraviNo.FS.CyvaTor.Common
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Watcher
    {
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class DirectoryWatcher : IDirectoryWatcher
        {
            internal string path;
            internal string filepattern;
            /// <summary>
            /// Backing event for FileChangedEvent; handlers attach to and detach from its Publish
            /// side.
            /// </summary>
            internal FSharpEvent<FileChangedDelegate, FileChangedArgs> fileChangedEvent;
            internal DelayedTrigger delayedTrigger;
            internal System.IO.FileSystemWatcher fsWatcher;

            /// <summary>
            /// Only stores its arguments; nothing is watched until StartWatch is called.
            /// </summary>
            internal DirectoryWatcher(string path, string filepattern, FSharpEvent<FileChangedDelegate, FileChangedArgs> fileChangedEvent, DelayedTrigger delayedTrigger, System.IO.FileSystemWatcher fsWatcher)
            {
                this.path = path;
                this.filepattern = filepattern;
                this.fileChangedEvent = fileChangedEvent;
                this.delayedTrigger = delayedTrigger;
                this.fsWatcher = fsWatcher;
            }

            public override event FileChangedDelegate FileChangedEvent
            {
                add
                {
                    fileChangedEvent.Publish.AddHandler(value);
                }

                remove
                {
                    fileChangedEvent.Publish.RemoveHandler(value);
                }
            }

            public override System.IO.DirectoryInfo PathInfo
            {
                get
                {
                    // Builds a new DirectoryInfo from the stored path on each read; the
                    // constructor succeeds even if the path does not exist.
                    return new System.IO.DirectoryInfo(this.path);
                }
            }

            public override string FilePattern
            {
                get
                {
                    return this.filepattern;
                }
            }

            public override void StartWatch()
            {
                Watcher.WireWatcherEvents(fileChangedEvent, delayedTrigger, fsWatcher, this);
            }

            public override void StopWatch()
            {
                // The file system watcher is disposed first so its notifications end, and only
                // then is the delayed trigger stopped.
                fsWatcher.Dispose();
                delayedTrigger.Stop();
            }
        }

    }
}
