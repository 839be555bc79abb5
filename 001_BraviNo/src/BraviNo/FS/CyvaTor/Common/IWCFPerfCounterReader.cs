/*
 * Contract for reading service model performance counters: list those categories, list a
 * category's instance names, then get the counters for one instance.
 */
using Microsoft.FSharp.Core;

namespace BraviNo.FS.CyvaTor.Common
{
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public interface IWCFPerfCounterReader
    {
        System.Diagnostics.PerformanceCounterCategory[] GetServiceModelCategories();
        string[] GetInstanceNames(System.Diagnostics.PerformanceCounterCategory category);
        System.Diagnostics.PerformanceCounter[] GetCounter(System.Diagnostics.PerformanceCounterCategory category, string instanceName);
    }
}
