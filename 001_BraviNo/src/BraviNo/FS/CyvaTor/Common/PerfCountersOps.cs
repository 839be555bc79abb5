/*
 * Exposes the machine's performance counter categories and counters through IPerfCounters, backed
 * by the category list and implementation that PerfCountersCache creates once. Both instance and
 * AllCategories read those static fields, so the first access of either runs the cache's static
 * constructor. SystemPerfCounters returns the categories sorted by name and passes instance-name
 * lookups straight to the category. For counters it first lists the category's counters, then
 * wraps each one as a new read-only PerformanceCounter bound to the requested instance name.
 */
using System;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Holders;

namespace BraviNo.FS.CyvaTor.Common
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class PerfCountersOps
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    public static IPerfCounters instance
    {
      get
      {
        return PerfCountersCache.Counters;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static PerformanceCounterCategory[] AllCategories
    {
      get
      {
        return PerfCountersCache.Categories;
      }
    }

    /// <summary>
    /// Chooses the listing by category type: single-instance categories ignore instanceName,
    /// multi-instance ones list that instance's counters, and any other type, such as Unknown,
    /// throws.
    /// </summary>
    internal static PerformanceCounter[] GetCategoryCounters(string instanceName, PerformanceCounterCategory category, Unit unitVar0)
    {
      PerformanceCounterCategoryType performanceCounterCategoryType = category.CategoryType;
      if (performanceCounterCategoryType == PerformanceCounterCategoryType.SingleInstance)
      {
        return category.GetCounters();
      }
      if (performanceCounterCategoryType != PerformanceCounterCategoryType.MultiInstance)
      {
        throw new Exception("Unknown counter category!");
      }
      return category.GetCounters(instanceName);
    }

    //a read-only counter of the category's counter name for that instance
    internal static PerformanceCounter getCounter(string instanceName, PerformanceCounterCategory category, PerformanceCounter counter)
    {
      // Builds a fresh counter instead of returning the listed one, so every call yields new
      // objects even for the same category and instance.
      return new PerformanceCounter(category.CategoryName, counter.CounterName, instanceName, true);
    }

    [Serializable]
    internal class CategoryNameSelector : FSharpFunc<PerformanceCounterCategory, string>
    {
      internal CategoryNameSelector()
      {
      }

      /// <summary>
      /// Key used by GetAllCategories to order categories by name.
      /// </summary>
      public override string Invoke(PerformanceCounterCategory t)
      {
        return t.CategoryName;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SystemPerfCounters : IPerfCounters
    {
      PerformanceCounterCategory[] IPerfCounters.GetAllCategories()
      {
        // SortBy returns a new sorted array, so the cached AllCategories keeps its original order.
        return ArrayModule.SortBy<PerformanceCounterCategory, string>(new CategoryNameSelector(), AllCategories);
      }

      string[] IPerfCounters.GetInstanceNames(PerformanceCounterCategory category)
      {
        return category.GetInstanceNames();
      }

      PerformanceCounter[] IPerfCounters.GetCounters(PerformanceCounterCategory category, string instanceName)
      {
        PerformanceCounter[] array = GetCategoryCounters(instanceName, category, null);

        if (array == null)
        {
          throw new ArgumentNullException("array");
        }
        // Output keeps the listing's length and order: result[i] wraps array[i].
        PerformanceCounter[] result = new PerformanceCounter[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
          result[i] = getCounter(instanceName, category, array[i]);
        }
        return result;
      }
    }
  }
}
