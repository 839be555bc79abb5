/*
 * Keeps one System.Timers.Timer per file in a DelayedTrigger's entries and adapts timer events to
 * F# functions. RestartTimer stops, disposes and removes any timer already held for a file, then
 * starts and stores a new one built by trigger.timer, so repeated calls for one file leave only
 * the latest timer; DisposeAllTimers tears all of them down. The nested FSharpFunc subclasses
 * supply what an F# event over Timer.Elapsed needs: subscribing, unsubscribing, wrapping a curried
 * callback as an ElapsedEventHandler, and running a unit continuation when the timer elapses.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Holders
{
    static class DelayedTriggerHelper
    {
        internal static void RestartTimer(BraviNo.FS.CyvaTor.Common.DelayedTrigger trigger, String file, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> f, Microsoft.FSharp.Core.Unit unit)
        {
            // Stop, Dispose and Remove run in that order so the old timer cannot fire again and
            // the Add below never meets an existing key. For example, two calls for "a.txt" leave
            // only the second call's timer in entries.
            if (trigger.entries.ContainsKey(file))
            {
                trigger.entries[file].Stop();
                trigger.entries[file].Dispose();
                trigger.entries.Remove(file);
            }

            // The timer comes from trigger.timer, given an ElapsedCallback that wraps f, so on
            // elapse f runs and the event args are ignored.
            System.Timers.Timer timer = trigger.timer(new DelayedTriggerHelper.ElapsedCallback(f));
            timer.Start();
            trigger.entries.Add(file, timer);
        }

        internal static void DisposeAllTimers(BraviNo.FS.CyvaTor.Common.DelayedTrigger trigger, Microsoft.FSharp.Core.Unit unit)
        {
            // Entries are cleared after the loop rather than inside it, because changing the
            // collection while enumerating Values would break the enumeration.
            foreach (System.Timers.Timer timer in trigger.entries.Values)
            {
                timer.Stop();
                timer.Dispose();
            }
            trigger.entries.Clear();
        }

        [Serializable]
        internal class ElapsedCallback : FSharpFunc<System.Timers.ElapsedEventArgs, Microsoft.FSharp.Core.Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> continuation;

            internal ElapsedCallback(FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> continuation)
            {
                this.continuation = continuation;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Timers.ElapsedEventArgs args)
            {
                // F# unit is represented as null, so the continuation is called with null and its
                // result is returned.
                return this.continuation.Invoke(null);
            }
        }

        /// <summary>
        /// ElapsedSubscriber and ElapsedUnsubscriber each hold one timer and add or remove a
        /// handler on its Elapsed event, returning null as unit.
        /// </summary>
        [Serializable]
        internal class ElapsedSubscriber : FSharpFunc<System.Timers.ElapsedEventHandler, Microsoft.FSharp.Core.Unit>
        {
            public System.Timers.Timer timer;

            internal ElapsedSubscriber(System.Timers.Timer timer)
            {
                this.timer = timer;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Timers.ElapsedEventHandler eventDelegate)
            {
                this.timer.Elapsed += eventDelegate;
                return null;
            }
        }

        [Serializable]
        internal class ElapsedUnsubscriber : FSharpFunc<System.Timers.ElapsedEventHandler, Microsoft.FSharp.Core.Unit>
        {
            public System.Timers.Timer timer;

            internal ElapsedUnsubscriber(System.Timers.Timer timer)
            {
                this.timer = timer;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(System.Timers.ElapsedEventHandler eventDelegate)
            {
                this.timer.Elapsed -= eventDelegate;
                return null;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure), Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ElapsedEventCallback
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Object, FSharpFunc<System.Timers.ElapsedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

            public ElapsedEventCallback(FSharpFunc<Object, FSharpFunc<System.Timers.ElapsedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(Object sender, System.Timers.ElapsedEventArgs e)
            {
                // InvokeFast passes sender and e to the curried callback in a single call.
                FSharpFunc<Object, System.Timers.ElapsedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, sender, e);
            }
        }

        [Serializable]
        internal class ElapsedEventHandlerFactory : FSharpFunc<FSharpFunc<Object, FSharpFunc<System.Timers.ElapsedEventArgs, Microsoft.FSharp.Core.Unit>>, System.Timers.ElapsedEventHandler>
        {
            internal ElapsedEventHandlerFactory()
            {
            }

            public override System.Timers.ElapsedEventHandler Invoke(FSharpFunc<Object, FSharpFunc<System.Timers.ElapsedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
            {
                // A new ElapsedEventCallback is made for each handler and its bound Invoke becomes
                // the delegate target, so each handler carries its own callback.
                return new System.Timers.ElapsedEventHandler(new DelayedTriggerHelper.ElapsedEventCallback(callback).Invoke);
            }
        }
    }
}
