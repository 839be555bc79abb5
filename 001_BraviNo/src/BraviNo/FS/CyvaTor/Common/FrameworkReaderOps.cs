/*
 * Reads the .NET Framework versions recorded in the registry once, in the static constructor, and
 * serves them through a single IFrameworkReader instance. For each subkey of the NDP key, the
 * constructor checks the subkey itself and its Client and Full children with getversion, and
 * collects every version whose Install value is 1. The array is then fixed for the life of the
 * process, and anyInstalled and the reader's checks only scan it. instance is assigned last, after
 * installedVersions has been filled.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    public static partial class FrameworkReaderOps
    {
        internal static Version[] installedVersions
        {
            get;
            private set;
        }

        internal static RegistryKey RegistryRoot
        {
            get;
            private set;
        }

        static FrameworkReaderOps()
        {
            // If the key is absent, OpenSubKey returns null and the else branch leaves
            // installedVersions as an empty array.
            RegistryRoot = Registry.LocalMachine.OpenSubKey( "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP" );

            if( RegistryRoot != null )
            {
                var subKeys = RegistryRoot.GetSubKeyNames();
                var versions = new List<Version>();

                foreach( var subKey in subKeys )
                {
                    FSharpOption<Version>[] found;
                    // OpenSubKey returns null when Client or Full is missing; using accepts null,
                    // and getversion treats a null key as no version.
                    using( RegistryKey mSubKey = RegistryRoot.OpenSubKey( subKey ) )
                    using( RegistryKey clientKey = mSubKey.OpenSubKey( "Client" ) )
                    using( RegistryKey fullKey = mSubKey.OpenSubKey( "Full" ) )
                    {
                        found = new[]
                        {
                            getversion( mSubKey, subKey ),
                            getversion( clientKey, subKey ),
                            getversion( fullKey, subKey )
                        };
                    }

                    // One subkey can contribute up to three entries, so the same version may
                    // appear more than once in the list.
                    foreach( var n in found )
                    {
                        if( n != null )
                            versions.Add( n.Value );
                    }
                }

                installedVersions = versions.ToArray();
            }
            else
            {
                installedVersions = new Version[0];
            }

            instance = new FrameworkReaderImpl();
        }

        /// <summary>
        /// Returns Some only when the key exists and its Install value reads as "1". A Version
        /// value takes precedence; without one, the subkey name is used with any leading "v"
        /// removed, so "v3.5" becomes 3.5.
        /// </summary>
        internal static FSharpOption<Version> getversion( RegistryKey parentKey, string subVersionName )
        {
            if ( parentKey != null )
            {
                var installKeyValue = Convert.ToString( parentKey.GetValue( "Install" ) );

                if ( string.Equals( installKeyValue, "1" ) )
                {
                    var versionKeyValue = Convert.ToString(  parentKey.GetValue( "Version" ) );

                    string version;

                    if ( string.IsNullOrEmpty( versionKeyValue ) )
                    {
                        if ( subVersionName.StartsWith( "v" ) )
                        {
                            version = subVersionName.Substring( 1 );
                        }
                        else
                        {
                            version = subVersionName;
                        }
                    }
                    else
                    {
                        version = versionKeyValue;
                    }

                    return FSharpOption< Version >.Some( new Version( version ) );
                }
            }
            
            return null;
        }

        /// <summary>
        /// True when predicate holds for at least one cached version; an empty list gives false.
        /// </summary>
        internal static bool anyInstalled( FSharpFunc<Version, bool> predicate )
        {
            return Array.Exists( installedVersions, v => predicate.Invoke( v ) );
        }

        internal sealed class FrameworkReaderImpl : IFrameworkReader
        {
            public Version[] GetInstalledNetVersions()
            {
                return installedVersions;
            }

            public bool IsFramework4Installed()
            {
                // Any 4.x counts: 4.5 and later install in place over 4.0.
                return anyInstalled( FSharpFunc<Version, bool>.FromConverter( v => v.Major == 4 ) );
            }

            public bool IsFramework35Installed()
            {
                // Matches 3.5 only, so 3.0 or 2.0 entries do not count.
                return anyInstalled( FSharpFunc<Version, bool>.FromConverter( v => v.Major == 3 && v.Minor == 5 ) );
            }
        }        

        public static IFrameworkReader instance
        {
            get;
            private set;
        }
    }
}
