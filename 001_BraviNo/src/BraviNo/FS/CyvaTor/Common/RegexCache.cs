/*
 * Hands out one shared function that turns a pattern string into a compiled Regex. It is built
 * once, in RegexCacheHolder's static constructor, by wrapping RegexFactory with Utils.memoize.
 * Every read of getRegex returns that same instance.
 */
using System;
namespace BraviNo.FS.CyvaTor.Common {
 [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
 public static class RegexCache{
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
  public static Microsoft.FSharp.Core.FSharpFunc<string,System.Text.RegularExpressions.Regex> getRegex{
   get{
    return Holders.RegexCacheHolder.MemoizedRegexFactory;
    }
   }

  [System.Serializable]
  internal class RegexFactory : Microsoft.FSharp.Core.FSharpFunc<string,System.Text.RegularExpressions.Regex>{
   internal RegexFactory(){
    }
   /// <summary>
   /// Each call constructs a new Regex with RegexOptions.Compiled. An invalid pattern throws
   /// ArgumentException, and a null pattern throws ArgumentNullException.
   /// </summary>
   public override System.Text.RegularExpressions.Regex Invoke(string pattern) {
    return new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.Compiled);
   }
 }
 }
 }
namespace Holders {
 internal static class RegexCacheHolder{
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static readonly Microsoft.FSharp.Core.FSharpFunc<string,System.Text.RegularExpressions.Regex> MemoizedRegexFactory;
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static int InitFlag;
  static RegexCacheHolder(){
   MemoizedRegexFactory=BraviNo.FS.CyvaTor.Common.Utils.memoize<string,System.Text.RegularExpressions.Regex>(new BraviNo.FS.CyvaTor.Common.RegexCache.RegexFactory());
  }
 }
 }
