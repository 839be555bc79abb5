using System.IO;
using BraviNo.CS.CyvaTor.Common;

namespace BraviNo.FS.CyvaTor.Common
{
    public static partial class Watcher
    {
        internal sealed partial class DirectoryWatcher : IDirectoryWatcher
        {
            /// <summary>
            /// Subscriptions go to the Publish side of fileChangedEvent, so handlers added here
            /// receive whatever that event triggers.
            /// </summary>
            public override event FileChangedDelegate FileChangedEvent {
                add {
                    fileChangedEvent.Publish.AddHandler(value);
                }
                remove {
                    fileChangedEvent.Publish.RemoveHandler(value);
                }
            }
            public override DirectoryInfo PathInfo {
                get {
                    // A new DirectoryInfo is built on every read, so its state reflects the path
                    // at the time of the call.
                    return new DirectoryInfo(path);
                }
            }
            public override string FilePattern {
                get {
                    return filepattern;
                }
            }
            public override void StartWatch() {
                Watcher.StartWatching(fileChangedEvent, delayedTrigger, fsWatcher, this);
            }
            public override void StopWatch() {
                // fsWatcher is disposed rather than paused, and delayedTrigger is stopped so a
                // pending delayed notification does not fire.
                fsWatcher.Dispose();
                delayedTrigger.Stop();
            }
        }
    }
}
