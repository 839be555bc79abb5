using System;
using System.Xml;
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    public static class SchemaCop
    {
        internal static void ReadAndNotifyCompletion( Action completedCallback, XmlReader objXmlReader, Unit unitVar )
        {
            // Reading to the end pushes the whole document through the reader, so any exception it
            // raises comes before the callback.
            while ( objXmlReader.Read() ) { }
            //if no exceptions are thrown, it is presumed that parsing is successful
            completedCallback();
        }
    }
}
