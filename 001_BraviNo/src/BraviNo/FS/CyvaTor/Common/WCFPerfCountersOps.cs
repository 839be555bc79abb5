/*
 * Builds a reader limited to one WCF service's performance counters. reader keeps only the
 * categories whose names start with "ServiceModel", taken from the shared sorted list, and stores
 * them with the service name. The category snapshot is fixed when the reader is created, while
 * instance names and counters are queried again on every call. Counter creation goes through
 * PerfCountersOps.instance.
 */
using System;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using Microsoft.FSharp.Collections;

namespace BraviNo.FS.CyvaTor.Common
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class WCFPerfCountersOps
  {
    [Serializable]
    internal class ServiceModelCategoryFilter : FSharpFunc<PerformanceCounterCategory, FSharpOption<PerformanceCounterCategory>>
    {
      internal ServiceModelCategoryFilter()
      {
      }

      /// <summary>
      /// With Choose, returning null (F# None) drops the category and Some keeps it; this match is
      /// case-sensitive, unlike the instance-name filter.
      /// </summary>
      public override FSharpOption<PerformanceCounterCategory> Invoke(PerformanceCounterCategory p)
      {
        if (p.CategoryName.StartsWith("ServiceModel"))
        {
          return FSharpOption<PerformanceCounterCategory>.Some(p);
        }
        return null;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class WcfPerfCounterReader : IWCFPerfCounterReader
    {
      /// <summary>
      /// Prefix that the instance-name filter matches.
      /// </summary>
      public string svcName;

      public PerformanceCounterCategory[] categories;

      public WcfPerfCounterReader(string svcName, PerformanceCounterCategory[] categories)
      {
        this.svcName = svcName;
        this.categories = categories;
      }

      PerformanceCounterCategory[] IWCFPerfCounterReader.GetServiceModelCategories()
      {
        return categories;
      }

      /// <summary>
      /// Ordinal and case-insensitive, so svcName "Calc" keeps "Calc.ICalc@x" and "calc@x" but
      /// drops "Calculator@x", because the prefix must be followed by "@" or ".".
      /// </summary>
      string[] IWCFPerfCounterReader.GetInstanceNames(PerformanceCounterCategory category)
      {
        // Only this service's instances: WCF names them "service@address", "service.contract@address"
        // and "service.contract.operation@address".
        return ArrayModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(n =>
          n.StartsWith(svcName + "@", StringComparison.OrdinalIgnoreCase) || n.StartsWith(svcName + ".", StringComparison.OrdinalIgnoreCase)),
          PerfCountersOps.instance.GetInstanceNames(category));
      }

      PerformanceCounter[] IWCFPerfCounterReader.GetCounter(PerformanceCounterCategory category, string instanceName)
      {
        // Returns newly created read-only counters on each call.
        return PerfCountersOps.instance.GetCounters(category, instanceName);
      }
    }

    public static IWCFPerfCounterReader reader(string svcName)
    {
      // Choose preserves input order, so the stored categories stay sorted by name.
      PerformanceCounterCategory[] categories = ArrayModule.Choose<PerformanceCounterCategory, PerformanceCounterCategory>(new ServiceModelCategoryFilter(), PerfCountersOps.instance.GetAllCategories());

      return new WcfPerfCounterReader(svcName, categories);
    }
  }
}
