/*
 * Contract for checking whether a given TCP port number is available.
 */
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public interface ITcpPort
    {
        bool IsAvailable(int port);
    }
}
