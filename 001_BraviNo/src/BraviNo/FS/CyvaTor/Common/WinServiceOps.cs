/*
 * Finds an installed Windows service by exact, case-sensitive name among
 * ServiceController.GetServices, returning the first match or None when no service matches.
 */
using System;
using System.ServiceProcess;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace BraviNo.FS.CyvaTor.Common
{
    public static class WinServiceOps
    {
        internal static FSharpOption<ServiceController> searchSvc( string svcName )
        {
            return ArrayModule.TryFind( FSharpFunc<ServiceController, bool>.FromConverter( d => string.Equals( d.ServiceName, svcName ) ),
                                        ServiceController.GetServices() );
        }
    }
}
