/*
 * Connects a FileSystemWatcher to an F# event and exposes filtered observables over that event.
 * watcherForFile builds the event, a DelayedTrigger and a non-recursive LastWrite watcher, and
 * passes all three to DirectoryWatcher. WireWatcherEvents takes Created and Changed notifications,
 * drops .db and .db-journal files, and hands the rest to the DelayedTrigger keyed by full path;
 * the continuation it passes raises the event with the IDirectoryWatcher as sender. The three
 * get…Event methods each wrap an IDirectoryWatcher's FileChangedEvent as an F# event and keep only
 * events whose file still exists and passes a name or extension test.
 */
using System;
using System.IO;
using BraviNo.FS.CyvaTor.Common;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;

namespace BraviNo.FS.CyvaTor.Common
{
    public static partial class Watcher
    {
        /// <summary>
        /// Hooks the Changed event of the file system watcher
        /// </summary>
        internal static void WireWatcherEvents(FSharpEvent<FileChangedDelegate, FileChangedArgs> fileChangedEvent, DelayedTrigger delayedTrigger, FileSystemWatcher fsWatcher, IDirectoryWatcher @this)
        {
            // CreateEvent takes three functions: one adds a handler to fsWatcher.Changed, one
            // removes it, and one turns a curried F# callback into a FileSystemEventHandler. The
            // resulting IEvent touches fsWatcher.Changed only when something subscribes to it.
            IEvent<FileSystemEventHandler, FileSystemEventArgs> changedEvent = RuntimeHelpers.CreateEvent<
                        FileSystemEventHandler,
                        FileSystemEventArgs>
                        (FSharpFunc<FileSystemEventHandler, Unit>.FromConverter(delegate(System.IO.FileSystemEventHandler eventDelegate)
                        {
                            fsWatcher.Changed += eventDelegate;
                            return null;
                        }), 
                        FSharpFunc<FileSystemEventHandler, Unit>.FromConverter(delegate(System.IO.FileSystemEventHandler eventDelegate)
                        {
                            fsWatcher.Changed -= eventDelegate;
                            return null;
                        }), 
                        FSharpFunc<FSharpFunc<object, FSharpFunc<FileSystemEventArgs, Unit>>, FileSystemEventHandler>
                            .FromConverter(delegate(FSharpFunc<object, FSharpFunc<FileSystemEventArgs, Unit>> callback)
                            {
                                return new FileSystemEventHandler(delegate(object sender, FileSystemEventArgs e)
                                {
                                    // InvokeFast applies the curried callback to sender and e in
                                    // one call instead of building the partial application first.
                                    FSharpFunc<object, FileSystemEventArgs>.InvokeFast<Unit>(callback, sender, e);
                                });
                            }));
            FSharpFunc<FileSystemEventArgs, Unit> onChanged = FSharpFunc<FileSystemEventArgs, Unit>.FromConverter(delegate(FileSystemEventArgs change)
            {
                // Only the Created and Changed kinds go on. Any other kind, such as Deleted or
                // Renamed, falls through to return null and raises nothing.
                WatcherChangeTypes changeType = change.ChangeType;
                if (changeType == WatcherChangeTypes.Created || changeType == WatcherChangeTypes.Changed)
                {
                    string fileExt = global::System.IO.Path.GetExtension(change.FullPath);
                    bool isDatabaseFile;
                    // string.Equals here is ordinal and case-sensitive, so "C:\data\app.db" is
                    // skipped, while "C:\data\APP.DB" and "app.db-wal" still go on to the trigger.
                    if (string.Equals(fileExt, ".db"))
                    {
                        isDatabaseFile = true;
                    }
                    else
                    {
                        isDatabaseFile = string.Equals(fileExt, ".db-journal");
                    }
                    if (!isDatabaseFile)
                    {
                        // The full path is the key given to delayedTrigger, and raising
                        // fileChangedEvent is put into the continuation instead of being done
                        // here. Because change is captured, the continuation reads the same path
                        // and kind whenever it runs.
                        delayedTrigger.Run(change.FullPath, FSharpFunc<Unit, Unit>.FromConverter(delegate(Unit unit)
                        {
                            // The sender is the IDirectoryWatcher passed in as @this, not
                            // fsWatcher, so subscribers see the directory watcher object.
                            fileChangedEvent.Trigger(@this, new FileChangedArgs(change.FullPath, change.ChangeType));
                            return null;
                        }));
                    }
                }
                return null;
            });
            // The handler is handed to changedEvent before EnableRaisingEvents is set on the next
            // line, so fsWatcher starts raising only after this wiring is in place.
            CommonExtensions.AddToObservable<FileSystemEventArgs>(changedEvent, onChanged);
            fsWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// DirectoryWatcher constructor
        /// </summary>
        public static IDirectoryWatcher watcherForFile(string path, string filepattern)
        {
            FSharpEvent<FileChangedDelegate, FileChangedArgs> fileChangedEvent = new FSharpEvent<FileChangedDelegate, FileChangedArgs>();
            DelayedTrigger delayedTrigger = new DelayedTrigger();
            // Only files directly in path that match filepattern are watched, and only last-write
            // changes are in the notify filter. EnableRaisingEvents keeps its default of false
            // here and is set only in WireWatcherEvents.
            FileSystemWatcher fsWatcher = new FileSystemWatcher(path, filepattern)
                               {
                                   NotifyFilter = NotifyFilters.LastWrite,
                                   IncludeSubdirectories = false
                               };
            return new DirectoryWatcher(path, filepattern, fileChangedEvent, delayedTrigger, fsWatcher);
        }

        /// <summary>
        /// Get Host.config FileChanged event
        /// </summary>
        public static IObservable<FileChangedArgs> getHostConfigFileChangedEvent(IDirectoryWatcher dirWatcher)
        {
            // Each subscriber to the returned observable adds its own delegate to
            // dirWatcher.FileChangedEvent through the add function, and removes it through the
            // remove function when that subscription is disposed.
            IEvent<FileChangedDelegate, FileChangedArgs> fileChangedEvent = RuntimeHelpers.CreateEvent<
                    FileChangedDelegate,
                    FileChangedArgs>
                    (FSharpFunc<FileChangedDelegate, Unit>.FromConverter(delegate(BraviNo.FS.CyvaTor.Common.FileChangedDelegate eventDelegate)
                    {
                        dirWatcher.FileChangedEvent += eventDelegate;
                        return null;
                    }), 
                    FSharpFunc<FileChangedDelegate, Unit>.FromConverter(delegate(BraviNo.FS.CyvaTor.Common.FileChangedDelegate eventDelegate)
                    {
                        dirWatcher.FileChangedEvent -= eventDelegate;
                        return null;
                    }), 
                    FSharpFunc<FSharpFunc<Object, FSharpFunc<FileChangedArgs, Unit>>, FileChangedDelegate>
                        .FromConverter(delegate(FSharpFunc<object, FSharpFunc<FileChangedArgs, Unit>> callback)
                        {
                            return new FileChangedDelegate(delegate(object sender, FileChangedArgs args)
                            {
                                FSharpFunc<object, FileChangedArgs>.InvokeFast<Unit>(callback, sender, args);
                            });
                        }));
            return ObservableModule.Filter(FSharpFunc<FileChangedArgs, bool>.FromConverter(delegate(FileChangedArgs evt)
            {
                // Existence is checked when the event arrives, so a file deleted before then is
                // dropped. The name test is ordinal, so "D:\svc\Host.config" passes, while
                // "host.config" and "Host.config.bak" do not.
                FileInfo fileInfo = new System.IO.FileInfo(evt.file);
                if (fileInfo.Exists)
                {
                    return string.Equals(global::System.IO.Path.GetFileName(fileInfo.FullName), "Host.config");
                }
                return false;
            }), fileChangedEvent);
        }

        /// <summary>
        /// Get Assembly FileChanged event
        /// </summary>
        public static IObservable<FileChangedArgs> getAssemblyChangedEvent(IDirectoryWatcher dirWatcher)
        {
            // This is the same adapter as in getHostConfigFileChangedEvent; only the filter below
            // differs.
            IEvent<FileChangedDelegate, FileChangedArgs> fileChangedEvent = RuntimeHelpers.CreateEvent<
                    FileChangedDelegate,
                    FileChangedArgs>
                    (FSharpFunc<FileChangedDelegate, Unit>.FromConverter(delegate(BraviNo.FS.CyvaTor.Common.FileChangedDelegate eventDelegate)
                    {
                        dirWatcher.FileChangedEvent += eventDelegate;
                        return null;
                    }), 
                    FSharpFunc<FileChangedDelegate, Unit>.FromConverter(delegate(BraviNo.FS.CyvaTor.Common.FileChangedDelegate eventDelegate)
                    {
                        dirWatcher.FileChangedEvent -= eventDelegate;
                        return null;
                    }), 
                    FSharpFunc<FSharpFunc<Object, FSharpFunc<FileChangedArgs, Unit>>, FileChangedDelegate>
                        .FromConverter(delegate(FSharpFunc<object, FSharpFunc<FileChangedArgs, Unit>> callback)
                        {
                            return new FileChangedDelegate(delegate(object sender, FileChangedArgs args)
                            {
                                FSharpFunc<object, FileChangedArgs>.InvokeFast<Unit>(callback, sender, args);
                            });
                        }));
            return ObservableModule.Filter(FSharpFunc<FileChangedArgs, bool>.FromConverter(delegate(FileChangedArgs evt)
            {
                FileInfo fileInfo = new System.IO.FileInfo(evt.file);
                if (fileInfo.Exists)
                {
                    // An existing "bin\Tool.exe" passes through the second test and "bin\Tool.pdb"
                    // fails both. A missing "bin\Tool.dll" is dropped before either test runs.
                    if (fileInfo.FullName.EndsWith(".dll"))
                    {
                        return true;
                    }
                    return fileInfo.FullName.EndsWith(".exe");
                }
                return false;
            }), fileChangedEvent);
        }

        /// <summary>
        /// Get Config FileChanged event
        /// </summary>
        public static IObservable<FileChangedArgs> getConfigFileChangedEvent(IDirectoryWatcher dirWatcher)
        {
            IEvent<FileChangedDelegate, FileChangedArgs> fileChangedEvent = RuntimeHelpers.CreateEvent<
                    FileChangedDelegate,
                    FileChangedArgs>
                    (FSharpFunc<FileChangedDelegate, Unit>.FromConverter(delegate(BraviNo.FS.CyvaTor.Common.FileChangedDelegate eventDelegate)
                    {
                        dirWatcher.FileChangedEvent += eventDelegate;
                        return null;
                    }), 
                    FSharpFunc<FileChangedDelegate, Unit>.FromConverter(delegate(BraviNo.FS.CyvaTor.Common.FileChangedDelegate eventDelegate)
                    {
                        dirWatcher.FileChangedEvent -= eventDelegate;
                        return null;
                    }), 
                    FSharpFunc<FSharpFunc<Object, FSharpFunc<FileChangedArgs, Unit>>, FileChangedDelegate>
                        .FromConverter(delegate(FSharpFunc<object, FSharpFunc<FileChangedArgs, Unit>> callback)
                        {
                            return new FileChangedDelegate(delegate(object sender, FileChangedArgs args)
                            {
                                FSharpFunc<object, FileChangedArgs>.InvokeFast<Unit>(callback, sender, args);
                            });
                        }));
            // Host.config also ends with .config, so a change to it passes both this filter and
            // the one in getHostConfigFileChangedEvent.
            return ObservableModule.Filter(FSharpFunc<FileChangedArgs, bool>.FromConverter(delegate(FileChangedArgs evt)
            {
                FileInfo fileInfo = new System.IO.FileInfo(evt.file);
                if (fileInfo.Exists)
                {
                    return fileInfo.FullName.EndsWith(".config");
                }
                return false;
            }), fileChangedEvent);
        }
    }
}
