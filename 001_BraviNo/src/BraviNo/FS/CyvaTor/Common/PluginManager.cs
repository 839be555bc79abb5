/*
 * Loads plugin implementations of T from a directory through PluginLoader, in an object that can
 * be marshaled by reference across application domains.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Holders;

namespace BraviNo.FS.CyvaTor.Common
{
    [ Serializable ]
    public class PluginManager<T> : MarshalByRefObject
    {
        internal string currentAppDomain;

        /// <summary>
        /// Returns None (null) for a missing directory without calling the loader.
        /// </summary>
        internal FSharpOption<FSharpList<T>> loadDir( DirectoryInfo dirInfo )
        {
            if( dirInfo.Exists )
            {
                return PluginLoader.LoadImplementations<T>( dirInfo, null );
            }
            else
            {
                return null;
            }
        }
    }
}
