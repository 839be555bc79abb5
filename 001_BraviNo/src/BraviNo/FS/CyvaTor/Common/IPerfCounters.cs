/*
 * Contract for browsing performance counters in three steps: list the categories, list a
 * category's instance names, then fetch the counters for one instance.
 */
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public interface IPerfCounters
    {
        System.Diagnostics.PerformanceCounterCategory[] GetAllCategories();
        string[] GetInstanceNames(System.Diagnostics.PerformanceCounterCategory category);
        System.Diagnostics.PerformanceCounter[] GetCounters(System.Diagnostics.PerformanceCounterCategory category, string instanceName);
    }
}
