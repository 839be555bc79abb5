/*
 * Holds the category list and the IPerfCounters implementation, created once on first access and
 * shared afterwards.
 */
using System.Diagnostics;
using BraviNo.FS.CyvaTor.Common;

namespace Holders
{
  internal static class PerfCountersCache
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly IPerfCounters Counters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PerformanceCounterCategory[] Categories;

    static PerfCountersCache()
    {
      // Read only once, so categories registered later never appear here.
      Categories = PerformanceCounterCategory.GetCategories();
      Counters = new PerfCountersOps.SystemPerfCounters();
    }
  }
}
