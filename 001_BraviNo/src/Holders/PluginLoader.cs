/*
 * Loads every .exe and then every .dll in the top level of a directory and collects all their
 * types. It creates one instance of each type that has an interface whose simple name equals T's
 * name. The instances are cast to T and returned as Some list. If nothing matches, it returns None
 * (null). No exception is caught, so a failure at any step ends the whole call.
 */
using System;
using Microsoft.FSharp.Collections;
namespace Holders {
internal static class PluginLoader{
 internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<T>> LoadImplementations<T>(System.IO.DirectoryInfo dirInfo, Microsoft.FSharp.Core.Unit unitVar) {
  var dllFiles = dirInfo.GetFiles("*.dll", System.IO.SearchOption.TopDirectoryOnly);
  var exeFiles = dirInfo.GetFiles("*.exe", System.IO.SearchOption.TopDirectoryOnly);
  // Append puts the .exe files ahead of the .dll files, and that order carries through to the
  // order of the resulting list.
  var files = Microsoft.FSharp.Collections.ArrayModule.Append<System.IO.FileInfo>(exeFiles, dllFiles);
  var assemblies = new System.Reflection.Assembly[files.Length];
  for (var index = 0; index < files.Length; index++)
   {
    assemblies[index] = System.Reflection.Assembly.LoadFrom(files[index].FullName);
   }
  var typesPerAssembly = new System.Type[assemblies.Length][];
  for (var index = 0; index < assemblies.Length; index++)
   {
    // GetTypes throws ReflectionTypeLoadException if some type in an assembly cannot be loaded.
    typesPerAssembly[index] = assemblies[index].GetTypes();
   }
  var allTypes = Microsoft.FSharp.Collections.ArrayModule.Concat<System.Type>(typesPerAssembly);
  var interfaceType = typeof(T);
  var matchingTypes = Microsoft.FSharp.Collections.ArrayModule.Filter<System.Type>(new InterfaceTypeFilter(interfaceType), allTypes);
  var plugins = new object[matchingTypes.Length];
  for (var index = 0; index < matchingTypes.Length; index++)
   {
    // Each matching type needs a parameterless constructor, or CreateInstance throws.
    plugins[index] = System.Activator.CreateInstance(matchingTypes[index]);
   }
  var implementations = new T[plugins.Length];
  for (var index = 0; index < plugins.Length; index++)
   {
    // The match is made by name only, so a type that implements a different interface sharing T's
    // name fails this cast with InvalidCastException.
    implementations[index] = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<T>(plugins[index]);
   }
  if (implementations.Length > 0)
   return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<T>>.Some(Microsoft.FSharp.Collections.ListModule.OfArray<T>(implementations));
  return null;
 }

[System.Serializable]
 internal class InterfaceTypeFilter : Microsoft.FSharp.Core.FSharpFunc<System.Type,bool> {
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  public System.Type interfaceType;
  internal InterfaceTypeFilter(System.Type interfaceType){
   this.interfaceType=interfaceType;
   }
  public override bool Invoke(System.Type ty) {
   // GetInterface(string) compares simple names and throws AmbiguousMatchException if the type
   // implements more than one interface with that name.
   if (ty.GetInterface(interfaceType.Name) != null) {
     return true;
    }
   return false;
  }
 }

}
}
