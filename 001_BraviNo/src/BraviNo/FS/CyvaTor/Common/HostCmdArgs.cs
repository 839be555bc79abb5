/*
 * Immutable bundle of host settings: group, service and domain names, the service's
 * assembly-qualified type name, config file, path, admin service URL base and a timeout. It also
 * holds two F# functions for converting to and from a string. The constructor copies every
 * argument into internal fields, and each read-only property returns one of them unchanged, so
 * nothing changes after construction. AsString takes unit and yields a string, and Parse builds a
 * new HostCmdArgs from a string; the caller supplies both, so the text format is defined outside
 * this class.
 */
using System;
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [Serializable]
    public sealed class HostCmdArgs
    {
        internal string groupName;
        internal string serviceName;
        internal string serviceAssemblyQualifiedName;
        internal string domainName;
        internal string configFile;
        internal string path;
        internal string adminSvcUrlBase;
        /// <summary>
        /// Stored as given with no range check, so zero or negative values pass through.
        /// </summary>
        internal int hostServiceTimeout;
        internal FSharpFunc<Unit, string> asString;
        internal FSharpFunc<string, HostCmdArgs> parse;

        public HostCmdArgs( string groupName, string serviceName, string serviceAssemblyQualifiedName, string domainName,
                            string configFile, string path, string adminSvcUrlBase, int hostServiceTimeout,
                            FSharpFunc<Unit, string> asString, FSharpFunc<string, HostCmdArgs> parse )
        {
            this.groupName = groupName;
            this.serviceName = serviceName;
            this.serviceAssemblyQualifiedName = serviceAssemblyQualifiedName;
            this.domainName = domainName;
            this.configFile = configFile;
            this.path = path;
            this.adminSvcUrlBase = adminSvcUrlBase;
            this.hostServiceTimeout = hostServiceTimeout;
            this.asString = asString;
            this.parse = parse;
        }

        public string GroupName
        {
            get { return groupName; }
        }

        public string ServiceName
        {
            get { return serviceName; }
        }

        public string ServiceAssemblyQualifiedName
        {
            get { return serviceAssemblyQualifiedName; }
        }

        public string DomainName
        {
            get { return domainName; }
        }

        public string ConfigFile
        {
            get { return configFile; }
        }

        public string Path
        {
            get { return path; }
        }

        public string AdminSvcUrlBase
        {
            get { return adminSvcUrlBase; }
        }

        public int HostServiceTimeout
        {
            get { return hostServiceTimeout; }
        }

        public FSharpFunc<Unit, string> AsString
        {
            get { return asString; }
        }

        public FSharpFunc<string, HostCmdArgs> Parse
        {
            get { return parse; }
        }
    }
}
