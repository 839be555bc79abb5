/*
 * Contract for listing the installed .NET Framework versions and checking for versions 4 and 3.5.
 */
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public interface IFrameworkReader
    {
        System.Version[] GetInstalledNetVersions();
        bool IsFramework4Installed();
        bool IsFramework35Installed();
    }
}
