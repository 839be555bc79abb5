using System;
using System.Net.NetworkInformation;

namespace BraviNo.FS.CyvaTor.Common
{
    public static class TcpPortOps
    {
        /// <summary>
        /// Callers see only the ITcpPort interface. The static constructor always sets it to the
        /// built-in checker.
        /// </summary>
        public static ITcpPort Port { get; private set; }

        static TcpPortOps()
        {
            Port = new TcpPortChecker();
        }

        internal sealed class TcpPortChecker : ITcpPort
        {
            bool ITcpPort.IsAvailable( int port )
            {
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                TcpConnectionInformation[] tcpConnectionInformationArray = ipGlobalProperties.GetActiveTcpConnections();

                // A port counts as available when no active TCP connection has it as its local
                // port and no listener is bound to it.
                return Array.Find( tcpConnectionInformationArray, tcpi => tcpi.LocalEndPoint.Port == port ) == null
                    && Array.Find( ipGlobalProperties.GetActiveTcpListeners(), endPoint => endPoint.Port == port ) == null;
            }
        }
    }
}
