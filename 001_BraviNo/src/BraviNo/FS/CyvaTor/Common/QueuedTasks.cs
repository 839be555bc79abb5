/*
 * Runs queued parameterless F# functions on a fixed set of worker threads that all share one lock
 * object and one FIFO queue of optional tasks. queue builds the threads unstarted, Start launches
 * them, and each worker loops: it waits under the lock for an entry, dequeues it, then runs it
 * outside the lock. A None entry (null at runtime) is a stop signal, and the worker that takes it
 * exits. Shutdown queues one None per worker behind any pending tasks, so queued work runs before
 * the workers stop. AddTask and Shutdown both go through EnqueueTask, which pulses one waiter per
 * entry.
 */
using System;
using Microsoft.FSharp.Collections;
namespace BraviNo.FS.CyvaTor.Common{
 [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
 public static partial class QueuedTasks{
  /// <summary>
  /// Must be called while holding lk, because Monitor.Wait throws if the lock is not held. The
  /// while loop re-checks the count after each wake-up, since another worker may have dequeued the
  /// entry first. The entry, possibly None, is handed back through the task ref cell.
  /// </summary>
  internal static void WaitForTask(object lk, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> task, Microsoft.FSharp.Core.Unit unitVar0) {
   while (tasks.Count == 0) {
     System.Threading.Monitor.Wait(lk);
    }
   task.contents=tasks.Dequeue();
  }
  /// <summary>
  /// Queues a task, or None as a stop signal, and wakes one waiting worker.
  /// </summary>
  internal static void EnqueueTask(object lk, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>> task) {
   // Taking the lock before Pulse is required by Monitor; one Pulse per entry wakes at most one
   // waiting worker for each item added.
   lock (lk) {
     tasks.Enqueue(task);
     System.Threading.Monitor.Pulse(lk);
    }
  }
  /// <summary>
  /// Each worker's loop: takes the next task under the lock and runs it outside the lock, so a
  /// failing task does not end the worker; a None task ends the loop.
  /// </summary>
  internal static void RunWorkerLoop(object lk, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks, Microsoft.FSharp.Core.Unit unitVar0) {
   // The ref cell is reused across iterations and only holds the last dequeued entry; it starts as
   // None but is always overwritten before it is read.
   var task = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>>(null);
   while (true) {
     lock (lk) {
       // The lock is held only for the wait and dequeue, so a long task does not block other
       // workers from taking entries.
       WaitForTask(lk, tasks, task, null);
      }
     if (task.contents == null) {
      return;
     }
     Utils.swallow(task.contents.Value);
    }
  }
  /// <summary>
  /// Starts each thread in list order, then sleeps the caller for one millisecond. Starting the
  /// same list a second time would throw, because a Thread can only be started once.
  /// </summary>
  internal static void StartWorkers(Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> workers, Microsoft.FSharp.Core.Unit unitVar0) {
   Microsoft.FSharp.Collections.SeqModule.Iterate<System.Threading.Thread>(new StartWorkerFunc(), workers);
   System.Threading.Thread.Sleep(1);
  }
  /// <summary>
  /// Enqueues exactly one stop signal per worker, so with N workers N None entries follow the
  /// pending tasks, and each worker consumes one and exits. With wait set, the caller blocks on
  /// Join for each worker in turn. Without wait, it returns once the signals are queued.
  /// </summary>
  internal static void ShutdownWorkers(object lk, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks, Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> workers, bool wait) {
   Microsoft.FSharp.Collections.SeqModule.Iterate<System.Threading.Thread>(new StopSignalFunc(lk,tasks), workers);
   if (wait) {
     Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> remaining = workers;
     var tail = remaining.TailOrNull;
     // Walks the F# list by hand; the empty list at the end has a null tail, so the loop stops
     // after the last real element.
     while(tail!=null) {
       var worker = remaining.HeadOrDefault;
       worker.Join();
       remaining=tail;
       tail=remaining.TailOrNull;
      }
    }
   else {
    return;
   }
  }

  /// <summary>
  /// Returns true if any thread reports IsAlive. A thread that has not been started is not alive,
  /// so this is false before Start and again once every worker has exited. For example, with three
  /// workers of which one is still running, the result is true.
  /// </summary>
  internal static bool HasAliveWorkers(Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> workers, Microsoft.FSharp.Core.Unit unitVar0) {
   var busy = false;
   Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> remaining = workers;
   var tail = remaining.TailOrNull;
   while(tail!=null) {
     var t = remaining.HeadOrDefault;
     if (t.IsAlive) {
      busy=true;
     }
     remaining=tail;
     tail=remaining.TailOrNull;
    }
   return busy;
  }
  /// <summary>
  /// Calls Thread.Abort on every worker, whether or not it is currently running a task.
  /// </summary>
  internal static void AbortWorkers(Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> workers, Microsoft.FSharp.Core.Unit unitVar0) {
   Microsoft.FSharp.Collections.SeqModule.Iterate<System.Threading.Thread>(new AbortWorkerFunc(), workers);
  }
  /// <summary>
  /// The thread sequence is turned into a list right away. Enumerating WorkerSequence again would
  /// create new Thread objects, so the pool must keep this one list to start, join and abort the
  /// same threads. The threads are not started here.
  /// </summary>
  [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1,1})]
  public static BraviNo.FS.CyvaTor.Common.IQueuedTasks queue(int workerCount, bool isBackground) {
   var lk = new object();
   var taskQueue = new System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>>();
   var workers = Microsoft.FSharp.Collections.SeqModule.ToList<System.Threading.Thread>(new WorkerSequence(workerCount,isBackground,lk,taskQueue));
   return new QueuedTaskPool(lk,taskQueue,workers);
  }

  /// <summary>
  /// Holds the shared lock and queue so that a ThreadStart delegate can call RunWorkerLoop with
  /// them.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout((System.Runtime.InteropServices.LayoutKind.Auto), CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class WorkerRunner{
   public object LockObject;
   public System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks;
   public WorkerRunner(object lockObject, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks){
    this.LockObject=lockObject;
    this.tasks=tasks;
    }
   internal void Invoke() {
    QueuedTasks.RunWorkerLoop(LockObject, tasks, null);
   }
  }
  /// <summary>
  /// Lazily yields workerCount new threads, numbered from 1; a count of zero or less yields none.
  /// </summary>
  [System.Serializable]
  internal sealed class WorkerSequence : System.Collections.Generic.IEnumerable<System.Threading.Thread>{
   public int workerCount;
   public bool isBackground;
   public object LockObject;
   public System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks;
   public WorkerSequence(int workerCount, bool isBackground, object lockObject, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks){
    this.workerCount=workerCount;
    this.isBackground=isBackground;
    this.LockObject=lockObject;
    this.tasks=tasks;
    }
   public System.Collections.Generic.IEnumerator<System.Threading.Thread> GetEnumerator() {
    for (var index = 1; index <= this.workerCount; index++) {
      var worker = new System.Threading.Thread(new System.Threading.ThreadStart(new WorkerRunner(LockObject,tasks).Invoke));
      // For example, the second worker is named "Thread2-" followed by a new GUID, so names stay
      // distinct across pools.
      worker.Name = System.String.Format("Thread{0}-{1}", index, System.Guid.NewGuid().ToString());
      worker.IsBackground = this.isBackground;
      yield return worker;
     }
   }
   System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return GetEnumerator();
   }
  }
  [System.Serializable]
  internal class StartWorkerFunc : Microsoft.FSharp.Core.FSharpFunc<System.Threading.Thread,Microsoft.FSharp.Core.Unit>{
   internal StartWorkerFunc(){
    }
   public override Microsoft.FSharp.Core.Unit Invoke(System.Threading.Thread workerThread) {
    workerThread.Start();
    return null;
   }
  }
  /// <summary>
  /// Ignores the thread it is given; it is applied once per worker only to queue one None for each.
  /// </summary>
  [System.Serializable]
  internal class StopSignalFunc : Microsoft.FSharp.Core.FSharpFunc<System.Threading.Thread,Microsoft.FSharp.Core.Unit>{
   [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
   public object LockObject;
   [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
   public System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks;
   internal StopSignalFunc(object lockObject, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks){
    this.LockObject=lockObject;
    this.tasks=tasks;
    }
   public override Microsoft.FSharp.Core.Unit Invoke(System.Threading.Thread worker) {
    QueuedTasks.EnqueueTask(LockObject, tasks, null);
    return null;
   }
  }
  [System.Serializable]
  internal class AbortWorkerFunc : Microsoft.FSharp.Core.FSharpFunc<System.Threading.Thread,Microsoft.FSharp.Core.Unit>{
   internal AbortWorkerFunc(){
    }
   public override Microsoft.FSharp.Core.Unit Invoke(System.Threading.Thread w) {
    w.Abort();
    return null;
   }
  }


  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout((System.Runtime.InteropServices.LayoutKind.Auto), CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed partial class QueuedTaskPool : BraviNo.FS.CyvaTor.Common.IQueuedTasks{
   /// <summary>
   /// The lock, queue and thread list are the same objects passed to every worker, so all calls on
   /// this pool act on shared state.
   /// </summary>
   public object LockObject;
   public System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks;
   public Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> workers;
   public QueuedTaskPool(object lockObject, System.Collections.Generic.Queue<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>> tasks, Microsoft.FSharp.Collections.FSharpList<System.Threading.Thread> workers){
    this.LockObject=lockObject;
    this.tasks=tasks;
    this.workers=workers;
    }
    void BraviNo.FS.CyvaTor.Common.IQueuedTasks.Start() {
     QueuedTasks.StartWorkers(this.workers, null);
    }

    /// <summary>
    /// A None passed here is taken as a stop signal by whichever worker dequeues it, so that worker
    /// ends its loop.
    /// </summary>
    void BraviNo.FS.CyvaTor.Common.IQueuedTasks.AddTask(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>> task) {
     QueuedTasks.EnqueueTask(this.LockObject, this.tasks, task);
    }
    void BraviNo.FS.CyvaTor.Common.IQueuedTasks.Shutdown(bool waitForTasks) {
     QueuedTasks.ShutdownWorkers(this.LockObject, this.tasks, this.workers, waitForTasks);
    }
    bool BraviNo.FS.CyvaTor.Common.IQueuedTasks.HasAvailableWorker {
     get {
      return QueuedTasks.HasAliveWorkers(this.workers, null);
      }
    }

    void BraviNo.FS.CyvaTor.Common.IQueuedTasks.Abort() {
     QueuedTasks.AbortWorkers(this.workers, null);
    }

   }
  }

 }
