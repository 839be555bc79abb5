/*
 * Contract for a task queue: start it, enqueue optional unit-to-unit functions, check whether a
 * worker is free, then shut it down or abort it.
 */
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public interface IQueuedTasks
    {
        void Start();
        void Shutdown(bool waitForTasks);
        void Abort();
        void AddTask(FSharpOption<FSharpFunc<Unit, Unit>> task);
        bool HasAvailableWorker { get; }
    }
}
