using System;
using System.Collections.Generic;
using System.Timers;
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [Serializable]
    public class DelayedTrigger
    {
        internal object lockObject = new object();
        /// <summary>
        /// Holds timers keyed by string.
        /// </summary>
        internal Dictionary<string, Timer> entries = new Dictionary<string, Timer>();

        //creates a one-shot timer that calls the handler after one second
        internal Timer timer( FSharpFunc<ElapsedEventArgs, Unit> elapsedHandler )
        {
            Timer timer = new Timer();
            // AutoReset false makes the timer fire exactly once. The handler gets only the event
            // args, not the sender.
            timer.AutoReset = false;
            timer.Interval = 1000.0;
            timer.Elapsed += ( sender, e ) => elapsedHandler.Invoke( e );

            // The timer is already started when it is returned, so the one-second delay begins
            // here.
            timer.Start();

            return timer;
        }

        //(re)starts the timer of file, so f runs one second after the last call for that file
        public void Run( string file, FSharpFunc<Unit, Unit> f )
        {
            lock( lockObject )
            {
                Holders.DelayedTriggerHelper.RestartTimer( this, file, f, null );
            }
        }

        public void Stop()
        {
            lock( lockObject )
            {
                Holders.DelayedTriggerHelper.DisposeAllTimers( this, null );
            }
        }
    }
}
