/*
 * Opens the default mail client with a prefilled message by having the shell start a mailto URI.
 */
using System;
using System.Diagnostics;

namespace BraviNo.FS.CyvaTor.Common
{
    public static class Notifier
    {
        public static Process sendEmailUsingClient( string toEmail, string subject, string body )
        {
            try
            {
                // Subject and body are percent-encoded, with null treated as empty, so "a b&c"
                // becomes "a%20b%26c"; the address is inserted as given.
                return Process.Start( string.Format( "mailto:{0}?subject={1}&body={2}",
                                                     toEmail,
                                                     Uri.EscapeDataString( subject ?? string.Empty ),
                                                     Uri.EscapeDataString( body ?? string.Empty ) ) );
            }
            catch( Exception e )
            {
                throw new Exception( "Unable to launch the default email client. " + e.Message );
            }
        }
    }
}
