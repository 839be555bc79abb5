/*
 * An XML trace listener that checks, before each write, whether the current trace file must be
 * rolled over. Every Fail, TraceData, TraceEvent, TraceTransfer, Write and WriteLine override
 * calls TryRoll first and then the base method, so each record goes to the file that is current
 * after the check. TryRoll asks TraceOps.shouldRollOver, passing the current writer and the
 * listener's attributes. When it answers yes, CreateNewTraceFile replaces Writer with what
 * TraceOps.startTrace returns, given basicTraceFileName and the maximum trace count read from the
 * attributes.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [Serializable]
    public class RollingXmlZipTrace : XmlWriterTraceListener
    {
        /// <summary>
        /// Changes nothing when shouldRollOver returns false; otherwise it opens at most one new
        /// file per call.
        /// </summary>
        public void TryRoll()
        {
            if( TraceOps.shouldRollOver( this.Writer, this.Attributes ) )
                CreateNewTraceFile();
        }

        /// <summary>
        /// The current Writer is passed in alongside the base file name and the count limit, and
        /// whatever startTrace returns becomes the writer for all later writes.
        /// </summary>
        internal void CreateNewTraceFile()
        {
            Writer = TraceOps.startTrace( basicTraceFileName,
                                          this.Writer,
                                          TraceOps.getMaxTraceCount( this.Attributes ) );
        }

        #region Override methods
        public override void Fail( string message )
        {
            TryRoll();
            base.Fail( message );
        }

        public override void Fail( string message, string detailMessage )
        {
            TryRoll();
            base.Fail( message, detailMessage );
        }

        public override void TraceData( TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data )
        {
            TryRoll();
            base.TraceData( eventCache, source, eventType, id, data );
        }

        public override void TraceData( TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data )
        {
            TryRoll();
            base.TraceData( eventCache, source, eventType, id, data );
        }

        public override void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id )
        {
            TryRoll();
            base.TraceEvent( eventCache, source, eventType, id );
        }

        public override void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message )
        {
            TryRoll();
            base.TraceEvent( eventCache, source, eventType, id, message );
        }

        public override void TraceEvent( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args )
        {
            TryRoll();
            base.TraceEvent( eventCache, source, eventType, id, format, args );
        }

        public override void TraceTransfer( TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId )
        {
            TryRoll();
            base.TraceTransfer( eventCache, source, id, message, relatedActivityId );
        }

        public override void Write( object o )
        {
            TryRoll();
            base.Write( o );
        }

        public override void Write( object o, string category )
        {
            TryRoll();
            base.Write( o, category );
        }

        public override void Write( string message )
        {
            TryRoll();
            base.Write( message );
        }

        public override void Write( string message, string category )
        {
            TryRoll();
            base.Write( message, category );
        }

        public override void WriteLine( object o )
        {
            TryRoll();
            base.WriteLine( o );
        }

        public override void WriteLine( object o, string category )
        {
            TryRoll();
            base.WriteLine( o, category );
        }

        public override void WriteLine( string message )
        {
            TryRoll();
            base.WriteLine( message );
        }

        public override void WriteLine( string message, string category )
        {
            TryRoll();
            base.WriteLine( message, category );
        }

        /// <summary>
        /// Declares the two attribute names that TraceListener accepts from configuration for this
        /// listener; shouldRollOver and getMaxTraceCount read their values back from Attributes.
        /// </summary>
        protected override string[] GetSupportedAttributes()
        {
            return (new string[]{ TraceOps.maxTraceSize, TraceOps.maxTraceCount });
        }
        #endregion

        /// <summary>
        /// Base name passed to startTrace on every roll.
        /// </summary>
        public string basicTraceFileName;
        public bool rollNow = false;

    }
}
