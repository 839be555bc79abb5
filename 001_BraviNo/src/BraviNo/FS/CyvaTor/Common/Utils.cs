/*
 * Gathers shared helpers: finding a local IP address, parsing assembly-qualified names, deleting
 * files directly or to the recycle bin, CRC and hex formatting, loading XML, spotting SOAP faults,
 * memoizing, XML serialization and formatting, and an AssemblyResolve hook that loads assemblies
 * from the executable's folder. Many helpers are FSharpFunc subclasses, so F# code can pass them
 * as ordinary functions. Values shared across the process live in RuntimeInfo and LogState in
 * Globals. Their static constructors run once, on first use, and fix the executable's name,
 * folder, versions, parsers, XML converters, the log file name, the start date and a lock object.
 * Utils and Constants only read these back through properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using BraviNo.CS.CyvaTor.Common;
using BraviNo.CS.CyvaTor.Resource;
using Globals;
namespace BraviNo.FS.CyvaTor.Common{
  public static partial class Utils
  {
    /// <summary>
    /// Takes the last IPv4 address in the host's DNS entry. If there is none, it falls back to the
    /// first unicast address of the first network interface, which may be of any address family.
    /// Any exception, including an empty interface or address list at index 0, gives "unknown".
    /// </summary>
    internal static string GetLocalIpAddress(Unit unit)
    {
      string result;
      try
      {
        IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
        string localIp = "";
        IPAddress[] addresses = host.AddressList;
        for (int i = 0; i < addresses.Length; i++)
        {
          IPAddress address = addresses[i];
          // Each later IPv4 match overwrites localIp, so the last one in AddressList wins.
          if (address.AddressFamily == AddressFamily.InterNetwork)
          {
            localIp = address.ToString();
          }
        }
        if (string.Equals(localIp, ""))
        {
          result = NetworkInterface.GetAllNetworkInterfaces()[0].GetIPProperties().UnicastAddresses[0].Address.ToString();
        }
        else
        {
          result = localIp;
        }
      }
      catch (Exception)
      {
        result = "unknown";
      }
      return result;
    }

    public static Dictionary<string, string> parseAssemblyQualifiedName(string assmQualifiedName)
    {
      // Split at the commas outside brackets, so a generic type's bracketed arguments stay in its
      // type name.
      List<string> rawParts = new List<string>();
      int depth = 0, start = 0;
      for (int i = 0; i < assmQualifiedName.Length; i++)
      {
        char c = assmQualifiedName[i];
        if (c == '[') depth++;
        else if (c == ']') depth--;
        else if (c == ',' && depth == 0)
        {
          rawParts.Add(assmQualifiedName.Substring(start, i - start));
          start = i + 1;
        }
      }
      // The text after the last top-level comma is the final part, so a name with no comma at that
      // level yields only the "Type" entry.
      rawParts.Add(assmQualifiedName.Substring(start));
      string[] parts = new string[rawParts.Count];
      for (int i = 0; i < rawParts.Count; i++)
      {
        parts[i] = rawParts[i].Trim();
      }
      int index = 0;
      Dictionary<string, string> result = new Dictionary<string, string>();
      for (int i = 0; i < parts.Length; i++)
      {
        string part = parts[i];
        if (index == 0)
        {
          result["Type"] = part;
        }
        else if (index == 1)
        {
          result["Assembly"] = part;
        }
        else
        {
          // Only the first two pieces of the split are used. A third or later part without '='
          // makes keyValue[1] throw IndexOutOfRangeException.
          string[] keyValue = part.Split("=".ToCharArray());
          result[keyValue[0].Trim()] = keyValue[1].Trim();
        }
        index++;
      }
      return result;
    }

    public static string curDotNetRuntime
    {
      get
      {
        return RuntimeInfo.DotNetRuntimeVersion;
      }
    }

    /// <summary>
    /// Any exception gives false instead of propagating. File.Delete does not throw for a file that
    /// is already absent, so that case still returns true.
    /// </summary>
    public static bool tryDeleteFile(string file)
    {
      bool result;
      try
      {
        File.Delete(file);
        result = true;
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Only files are removed. Subdirectories are walked but kept, so a recursive call leaves an
    /// empty folder tree. A missing dir is a no-op. The first file that can't be deleted throws and
    /// leaves the remaining files in place.
    /// </summary>
    public static void fileDeleteAll(string dir, bool recursv)
    {
      if (Directory.Exists(dir))
      {
        string[] array = Directory.GetFiles(dir);
        for (int i = 0; i < array.Length; i++)
        {
          string f = array[i];
          Utils.fileDeleteForced(f);
        }
        if (recursv)
        {
          string[] array2 = Directory.GetDirectories(dir);
          for (int i = 0; i < array2.Length; i++)
          {
            string d = array2[i];
            Utils.fileDeleteAll(d, recursv);
          }
        }
      }
    }

    /// <summary>
    /// Clears the read-only attribute first, so a read-only file is deleted too.
    /// </summary>
    public static void fileDeleteForced(string file)
    {
      File.SetAttributes(file, FileAttributes.Normal);
      File.Delete(file);
    }

    public static void fileDeleteToRecycleBin(string file)
    {
      // UIOption.OnlyErrorDialogs shows no progress dialog, only dialogs for errors.
      Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(file, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
    }

    public static void directoryDeleteToRecycleBin(string dir)
    {
      Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(dir, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
    }

    /// <summary>
    /// Unlike fileDeleteAll, when recursv is true each subdirectory is sent whole to the recycle
    /// bin instead of being walked.
    /// </summary>
    public static void fileDeleteAllToRecycleBin(string dir, bool recursv)
    {
      if (Directory.Exists(dir))
      {
        string[] array = Directory.GetFiles(dir);
        for (int i = 0; i < array.Length; i++)
        {
          string f = array[i];
          Utils.fileDeleteToRecycleBin(f);
        }
        if (recursv)
        {
          string[] array2 = Directory.GetDirectories(dir);
          for (int i = 0; i < array2.Length; i++)
          {
            string d = array2[i];
            Utils.directoryDeleteToRecycleBin(d);
          }
        }
      }
    }

    /// <summary>
    /// ASCII encoding turns every non-ASCII character into '?', so strings that differ only there
    /// get the same CRC. Each hash byte becomes two hex digits, and the result is uppercased, so a
    /// hash of n bytes gives 2n characters.
    /// </summary>
    public static string computeCrc(string text)
    {
      Crc32 crc = new Crc32();
      byte[] array = crc.ComputeHash(Encoding.ASCII.GetBytes(text));
      StringBuilder stringBuilder = new StringBuilder();
      for (int i = 0; i < array.Length; i++)
      {
        byte b = array[i];
        stringBuilder.Append(b.ToString("x2"));
      }
      return stringBuilder.ToString().ToUpperInvariant();
    }

    /// <summary>
    /// Null or empty input gives "". Example: bytes 0x0A, 0xFF give "0AFF".
    /// </summary>
    public static string toHex(byte[] ba)
    {
      string result;
      if (ba == null || ba.Length == 0)
      {
        result = "";
      }
      else
      {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < ba.Length; i++)
        {
          byte b = ba[i];
          stringBuilder.Append(string.Format("{0:X2}", b));
        }
        result = stringBuilder.ToString();
      }
      return result;
    }

    /// <summary>
    /// Example: "Orders" gives "Orders-" followed by the uppercase hex CRC of "Orders", so the same
    /// service name always maps to the same table name.
    /// </summary>
    public static string getTableName(string svcName)
    {
      return string.Format("{0}-{1}", svcName, Utils.computeCrc(svcName));
    }

    /// <summary>
    /// Returns None (null in F# option terms) for a missing file or any load error. Unlike
    /// tryGetXml2, whitespace is not preserved.
    /// </summary>
    public static FSharpOption<XmlDocument> tryGetXml(FileInfo file)
    {
      FSharpOption<XmlDocument> result;
      if (file.Exists)
      {
        XmlDocument xdoc = new XmlDocument();
        try
        {
          xdoc.Load(file.FullName);
          result = FSharpOption<XmlDocument>.Some(xdoc);
        }
        catch (Exception)
        {
          result = null;
        }
      }
      else
      {
        result = null;
      }
      return result;
    }

    /// <summary>
    /// Null or empty content and any parse error give None. PreserveWhitespace keeps the text
    /// exactly as given.
    /// </summary>
    public static FSharpOption<XmlDocument> tryGetXml2(string content)
    {
      FSharpOption<XmlDocument> result;
      if (!string.IsNullOrEmpty(content))
      {
        XmlDocument xdoc = new XmlDocument
        {
          PreserveWhitespace = true
        };
        try
        {
          xdoc.LoadXml(content);
          result = FSharpOption<XmlDocument>.Some(xdoc);
        }
        catch (Exception)
        {
          result = null;
        }
      }
      else
      {
        result = null;
      }
      return result;
    }

    /// <summary>
    /// tryGetXml2 only checks well-formedness. The navigated copy is a second parse with DTDs
    /// ignored and no resolver. Names are compared by local name only, so no SOAP namespace is
    /// checked. Example: "&lt;Envelope&gt;&lt;Body&gt;&lt;Fault/&gt;&lt;/Body&gt;&lt;/Envelope&gt;"
    /// gives true, while
    /// "&lt;Envelope&gt;&lt;Header/&gt;&lt;Body&gt;&lt;Response/&gt;&lt;/Body&gt;&lt;/Envelope&gt;"
    /// gives false.
    /// </summary>
    public static bool isSoapFault(string message)
    {
      bool result;
      if (Utils.tryGetXml2(message) == null)
      {
        result = false;
      }
      else
      {
        XmlReaderSettings readerSettings = new XmlReaderSettings
        {
          DtdProcessing = DtdProcessing.Ignore,
          XmlResolver = null
        };
        XPathDocument document = new XPathDocument(XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(message)), readerSettings));
        XPathNavigator xPathNavigator = document.CreateNavigator();
        bool atEnvelopeChild;
        // Walks by position: root, then the document element's first child, then its next sibling
        // unless that first child is already the Body (an envelope with no Header), then the
        // Body's first child.
        if (xPathNavigator.MoveToFirstChild())
        {
          atEnvelopeChild = xPathNavigator.MoveToFirstChild();
        }
        else
        {
          atEnvelopeChild = false;
        }
        bool atBody;
        if (atEnvelopeChild)
        {
          // When the first child is not Body, the next sibling is taken as the Body by position
          // alone; its name is not checked.
          atBody = string.Equals(xPathNavigator.LocalName, "Body") || xPathNavigator.MoveToNext();
        }
        else
        {
          atBody = false;
        }
        bool atBodyChild;
        if (atBody)
        {
          atBodyChild = xPathNavigator.MoveToFirstChild();
        }
        else
        {
          atBodyChild = false;
        }
        if (atBodyChild)
        {
          result = string.Equals(xPathNavigator.LocalName, "Fault");
        }
        else
        {
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Each returned function owns its own unbounded cache. An exception from f is not cached, so
    /// the next call with that argument runs f again. A null argument makes the Dictionary lookup
    /// throw.
    /// </summary>
    public static FSharpFunc<TArg, TResult> memoize<TArg, TResult>(FSharpFunc<TArg, TResult> f)
    {
      Dictionary<TArg, TResult> cache = new Dictionary<TArg, TResult>();
      return new MemoizedFunction<TArg, TResult>(f, cache);
    }

    /// <summary>
    /// null is F#'s Unit value. Every exception f throws is discarded.
    /// </summary>
    public static void swallow(FSharpFunc<Unit, Unit> f)
    {
      try
      {
        f.Invoke(null);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Returns the single shared parser built in RuntimeInfo, which accepts only "yyyy-MM-dd
    /// HH:mm".
    /// </summary>
    public static FSharpFunc<string, DateTime> toLicenseDateTime
    {
      get
      {
        return RuntimeInfo.LicenseDateParser;
      }
    }

    public static FSharpFunc<string, DateTime> toDateTime
    {
      get
      {
        return RuntimeInfo.DateTimeParser;
      }
    }

    /// <summary>
    /// The format matches ParseFullDateTime, so toDateTime reads this string back to the
    /// millisecond. K writes the local UTC offset, such as "+02:00".
    /// </summary>
    public static string dtNowString()
    {
      return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffK");
    }

    public static string exeName
    {
      get
      {
        return RuntimeInfo.ExecutableName;
      }
    }

    public static string exePath
    {
      get
      {
        return RuntimeInfo.ExecutablePath;
      }
    }

    /// <summary>
    /// ob is serialized as type T, so it must be assignable to T or XmlSerializer throws. Mapping
    /// the empty prefix to the empty namespace suppresses the xsi/xsd declarations. With the XML
    /// declaration omitted, the result is just the root element.
    /// </summary>
    public static string serialize<T>(object ob)
    {
      XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
      namespaces.Add(string.Empty, string.Empty);
      StringBuilder stringBuilder = new StringBuilder();
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.OmitXmlDeclaration = true;
      XmlWriter writer = XmlWriter.Create(stringBuilder, settings);
      XmlSerializer serializer = new XmlSerializer(typeof(T));
      serializer.Serialize(writer, ob, namespaces);
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns the shared XmlPrettyPrinter bound to UTF-8, built once in RuntimeInfo.
    /// </summary>
    public static FSharpFunc<string, string> xmlPrettryPrintUTF8
    {
      get
      {
        return RuntimeInfo.XmlPrettyPrintFunc;
      }
    }

    /// <summary>
    /// Returns the XML re-indented, as written in the given encoding.
    /// </summary>
    public static string xmlPrettyPrint(Encoding encoding, string xml)
    {
      // Invalid XML throws from LoadXml.
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xml);
      MemoryStream stream = new MemoryStream();
      // The writer must be disposed before the stream is read, so that all buffered output reaches
      // it.
      using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = encoding }))
      {
        doc.Save(writer);
      }
      // An encoding with a preamble, such as Encoding.UTF8, writes a byte-order mark that decodes
      // to U+FEFF; decodeWithoutPreamble removes it.
      return Utils.decodeWithoutPreamble(encoding, stream);
    }

    /// <summary>
    /// Returns the XML transformed by the XSLT text xsl, read back in the given encoding.
    /// </summary>
    public static string convertXmlForBrowser(string xsl, Encoding encoding, string xml)
    {
      // The stylesheet is compiled again on every call. No XSLT arguments are passed, and the
      // stylesheet's own output settings decide the bytes written.
      System.Xml.Xsl.XslCompiledTransform transform = new System.Xml.Xsl.XslCompiledTransform();
      transform.Load(XmlReader.Create(new StringReader(xsl)));
      MemoryStream stream = new MemoryStream();
      transform.Transform(XmlReader.Create(new StringReader(xml)), null, stream);
      return Utils.decodeWithoutPreamble(encoding, stream);
    }

    internal static string decodeWithoutPreamble(Encoding encoding, MemoryStream stream)
    {
      // Decodes the whole buffer regardless of the stream position. TrimStart removes every
      // leading U+FEFF, which is what a UTF-8 or UTF-16 preamble decodes to.
      return encoding.GetString(stream.ToArray()).TrimStart('\uFEFF');
    }

    /// <summary>
    /// Shared converter built once in RuntimeInfo from ResourceMgr.XslForBrowser with UTF-8.
    /// </summary>
    public static FSharpFunc<string, string> convertXmlForBrowserUTF8
    {
      get
      {
        return RuntimeInfo.XmlBrowserConverterFunc;
      }
    }

    public static bool hasPermissionToFile(string file)
    {
      // Built outside the try, so a path the constructor rejects throws to the caller. A failed
      // Demand, or a file that can't be opened for reading and writing, yields false.
      FileIOPermission perm = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, file);
      bool result;
      try
      {
        perm.Demand();
        // In full trust the Demand always passes, so the file's own rights are tried too.
        File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite).Dispose();
        result = true;
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    public static string currentAssemblyVersion
    {
      get
      {
        return RuntimeInfo.AssemblyVersion;
      }
    }

    internal static string FileVersion
    {
      get
      {
        return RuntimeInfo.FileVersionString;
      }
    }

    /// <summary>
    /// The list of .dll and .exe files in the executable's folder is taken once, at registration,
    /// so files added later are not found. Each is stored as (name without extension, extension),
    /// e.g. "Foo.Bar.dll" becomes ("Foo.Bar", ".dll"). EndsWith is case-sensitive, so ".DLL" files
    /// are not listed.
    /// </summary>
    public static void addAssemblyResolver(AppDomain domain)
    {
      string[] files = ArrayModule.Filter<string>(new AssemblyFileFilter(), Directory.GetFiles(exePath));
      Tuple<string, string>[] assemblies = new Tuple<string, string>[files.Length];
      for (int i = 0; i < files.Length; i++)
      {
        string file = files[i];
        assemblies[i] = new Tuple<string, string>(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file));
      }
      domain.AssemblyResolve += new ResolveEventHandler(new AssemblyResolver(assemblies).Invoke);
    }

    [Serializable]
    public class MacIP
    {
      internal string ipAddress;

      /// <summary>
      /// The instance is created through the F# factory on first access to Instance.
      /// </summary>
      internal static readonly Lazy<MacIP> _instance = LazyExtensions.Create<MacIP>(new MacIPFactory());

      public static MacIP Instance
      {
        get
        {
          return _instance.Value;
        }
      }

      /// <summary>
      /// The address is looked up on the first call and cached. "unknown" is non-empty, so a failed
      /// lookup is cached too and not retried.
      /// </summary>
      public string Get()
      {
        if (string.IsNullOrEmpty(this.ipAddress))
        {
          this.ipAddress = Utils.GetLocalIpAddress(null);
        }
        return this.ipAddress;
      }
    }

    [Serializable]
    internal class MacIPFactory : FSharpFunc<Unit, MacIP>
    {
      internal MacIPFactory()
      {
      }

      public override MacIP Invoke(Unit unit)
      {
        return new MacIP();
      }
    }

    [Serializable]
    internal class ExcludePdbFilter : FSharpFunc<string, bool>
    {
      internal ExcludePdbFilter()
      {
      }

      /// <summary>
      /// Returns true to keep a file. EndsWith is case-sensitive, so ".PDB" files are kept.
      /// </summary>
      public override bool Invoke(string f)
      {
        return !f.EndsWith(".pdb");
      }
    }

    [Serializable]
    internal class ExcludeBakFilter : FSharpFunc<string, bool>
    {
      internal ExcludeBakFilter()
      {
      }

      /// <summary>
      /// Returns true to keep a file; only the lowercase ".bak" suffix is excluded.
      /// </summary>
      public override bool Invoke(string f)
      {
        return !f.EndsWith(".bak");
      }
    }

    [Serializable]
    internal class MemoizedFunction<TArg, TResult> : FSharpFunc<TArg, TResult>
    {
      public FSharpFunc<TArg, TResult> innerFunction;

      public Dictionary<TArg, TResult> cache;

      internal MemoizedFunction(FSharpFunc<TArg, TResult> innerFunction, Dictionary<TArg, TResult> cache)
      {
        this.innerFunction = innerFunction;
        this.cache = cache;
      }

      /// <summary>
      /// Looks up the cache first and calls innerFunction only on a miss. The result is stored
      /// under x, so later calls with an equal key return it without recomputing.
      /// </summary>
      public override TResult Invoke(TArg x)
      {
        TResult cached;
        if (this.cache.TryGetValue(x, out cached))
        {
          return cached;
        }
        TResult value = this.innerFunction.Invoke(x);
        this.cache[x] = value;
        return value;
      }
    }

    [Serializable]
    internal class ParseLicenseDateTime : FSharpFunc<string, DateTime>
    {
      internal ParseLicenseDateTime()
      {
      }

      public override DateTime Invoke(string str)
      {
        // Input must match exactly; extra seconds or other separators throw FormatException.
        return DateTime.ParseExact(str, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
      }
    }

    [Serializable]
    internal class ParseFullDateTime : FSharpFunc<string, DateTime>
    {
      internal ParseFullDateTime()
      {
      }

      public override DateTime Invoke(string str)
      {
        // The same format dtNowString writes, including the offset K.
        return DateTime.ParseExact(str, "yyyy-MM-dd HH:mm:ss.fffK", CultureInfo.InvariantCulture);
      }
    }

    [Serializable]
    internal class XmlPrettyPrinter : FSharpFunc<string, string>
    {
      public Encoding encoding;

      internal XmlPrettyPrinter(Encoding encoding)
      {
        this.encoding = encoding;
      }

      /// <summary>
      /// Binds the encoding so the printer can be passed as a one-argument F# function.
      /// </summary>
      public override string Invoke(string xml)
      {
        return Utils.xmlPrettyPrint(this.encoding, xml);
      }
    }

    [Serializable]
    internal class XmlBrowserConverter : FSharpFunc<string, string>
    {
      public string xsl;

      public Encoding encoding;

      internal XmlBrowserConverter(string xsl, Encoding encoding)
      {
        this.xsl = xsl;
        this.encoding = encoding;
      }

      /// <summary>
      /// Binds the stylesheet text and encoding so the converter can be passed as a one-argument F#
      /// function.
      /// </summary>
      public override string Invoke(string xml)
      {
        return Utils.convertXmlForBrowser(this.xsl, this.encoding, xml);
      }
    }

    [Serializable]
    internal class AssemblyFileFilter : FSharpFunc<string, bool>
    {
      internal AssemblyFileFilter()
      {
      }

      public override bool Invoke(string f)
      {
        return f.EndsWith(".dll") || f.EndsWith(".exe");
      }
    }

    [Serializable]
    internal class AssemblyNameMatcher : FSharpFunc<Tuple<string, string>, bool>
    {
      public string shortAssemblyName;

      internal AssemblyNameMatcher(string shortAssemblyName)
      {
        this.shortAssemblyName = shortAssemblyName;
      }

      public override bool Invoke(Tuple<string, string> tupledArg)
      {
        string shortName = tupledArg.Item1;
        // An ordinal, case-sensitive comparison of short names.
        return string.Equals(shortName, this.shortAssemblyName);
      }
    }

    [Serializable]
    internal sealed class AssemblyResolver
    {
      public Tuple<string, string>[] assemblies;

      public AssemblyResolver(Tuple<string, string>[] assemblies)
      {
        this.assemblies = assemblies;
      }

      internal Assembly Invoke(object sender, ResolveEventArgs args)
      {
        int commaIndex = args.Name.IndexOf(',');
        string shortAssemblyName = commaIndex >= 0 ? args.Name.Substring(0, commaIndex) : args.Name;
        FSharpOption<Tuple<string, string>> found = ArrayModule.TryFind<Tuple<string, string>>(new AssemblyNameMatcher(shortAssemblyName), this.assemblies);
        Assembly result;
        if (found != null)
        {
          string extension = found.Value.Item2;
          string shortName = found.Value.Item1;
          string assemblyFile = Path.Combine(Utils.exePath, shortName + extension);
          Trace.Write("AssemblyResolve: " + assemblyFile + "\n");
          if (File.Exists(assemblyFile))
          {
            result = Assembly.LoadFrom(assemblyFile);
          }
          else
          {
            result = null;
          }
        }
        else
        {
          result = null;
        }
        return result;
      }
    }
  }
}
namespace Globals{
  using Utils = BraviNo.FS.CyvaTor.Common.Utils;

  /// <summary>
  /// The static constructor runs once, on first access to any field. If it throws, every later
  /// access raises TypeInitializationException.
  /// </summary>
  internal static class RuntimeInfo
  {
    internal static readonly string DotNetRuntimeVersion;

    internal static readonly FSharpFunc<string, DateTime> LicenseDateParser;

    internal static readonly FSharpFunc<string, DateTime> DateTimeParser;

    internal static readonly string ExecutableName;

    internal static readonly string ExecutablePath;

    internal static readonly FSharpFunc<string, string> XmlPrettyPrintFunc;

    internal static readonly FSharpFunc<string, string> XmlBrowserConverterFunc;

    internal static readonly string AssemblyVersion;

    internal static readonly string FileVersionString;

    static RuntimeInfo()
    {
      // Gets the CLR version string, e.g. "v4.0.30319".
      DotNetRuntimeVersion = RuntimeEnvironment.GetSystemVersion();
      LicenseDateParser = new Utils.ParseLicenseDateTime();
      DateTimeParser = new Utils.ParseFullDateTime();
      // These describe the process main module, so a hosting executable's name and folder are
      // returned. Under Mono the main module is the runtime itself, which has no file version:
      // then the program's own file, the first command-line argument, is described instead.
      ProcessModule mainModule = Process.GetCurrentProcess().MainModule;
      // The main module's FileVersion being null is what selects the command-line path.
      string programFile = mainModule.FileVersionInfo.FileVersion != null ? mainModule.FileName : Path.GetFullPath(Environment.GetCommandLineArgs()[0]);
      ExecutableName = Path.GetFileName(programFile);
      ExecutablePath = Path.GetDirectoryName(programFile);
      XmlPrettyPrintFunc = new Utils.XmlPrettyPrinter(Encoding.UTF8);
      XmlBrowserConverterFunc = new Utils.XmlBrowserConverter(ResourceMgr.XslForBrowser, Encoding.UTF8);
      FileVersionString = FileVersionInfo.GetVersionInfo(programFile).FileVersion;
      AssemblyVersion = FileVersionString.Substring(0, FileVersionString.LastIndexOf("."));
    }
  }

  /// <summary>
  /// Initialized once, on first use.
  /// </summary>
  internal static class LogState
  {
    internal static readonly string UnhandledExcLogFileName;

    internal static DateTime CurrentDate;

    /// <summary>
    /// One object shared process-wide, for use in lock statements.
    /// </summary>
    internal static readonly object SqliteLock;

    internal static int counter;

    static LogState()
    {
      CurrentDate = DateTime.Now;
      // Built from the date at first use and read-only, so a later change to CurrentDate through
      // Constants does not rename the log file.
      UnhandledExcLogFileName = string.Format("UnhandledException-{0}.log", CurrentDate.ToString("yyyy-MM-dd"));
      SqliteLock = new object();
    }
  }
}
namespace BraviNo.FS.CyvaTor.Common {
  public static class ReflectionHelper {
    /// <summary>
    /// Checks the type itself and then each base class. genericType must be an open definition such
    /// as typeof(List&lt;&gt;), and interfaces are not examined. Example: class X : List&lt;int&gt;
    /// fails on X and matches on its base List&lt;int&gt;, whose definition is List&lt;&gt;.
    /// </summary>
    public static bool isTypeDerivedFromGenericType(Type typeToCheck, Type genericType) {
      while (typeToCheck != null) {
        bool isMatch;
        if (typeToCheck.IsGenericType) {
          isMatch = typeToCheck.GetGenericTypeDefinition() == genericType;
        } else {
          isMatch = false;
        }
        if (isMatch) {
          return true;
        }
        typeToCheck = typeToCheck.BaseType;
      }
      return false;
    }

    public static Type[] getIfHasAttribute<T>(Type[] types) {
      // Keeps interfaces first, then those carrying an attribute of type T, inherited ones
      // included. A T that no attribute can be an instance of matches nothing.
      return ArrayModule.Filter<Type>(new ReflectionHelper.HasAttributeFilter<T>(), ArrayModule.Filter<Type>(new ReflectionHelper.InterfaceFilter(), types));
    }

    /// <summary>
    /// Type.GetType searches only the calling assembly and mscorlib for an unqualified name. The
    /// fallback returns the first match in the order GetAssemblies lists loaded assemblies, and
    /// null when none has it. Assemblies not yet loaded are not searched.
    /// </summary>
    public static Type findType(string typename) {
      Type type = Type.GetType(typename);
      if (type != null) {
        return type;
      }
      foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
        type = assembly.GetType(typename);
        if (type != null) {
          return type;
        }
      }
      return null;
    }

    [Serializable]
    internal class AttributeTypeMatcher<T> : FSharpFunc<Attribute, bool> {
      internal AttributeTypeMatcher() {}

      public override bool Invoke(Attribute a) {
        return a is T;
      }
    }

    [Serializable]
    internal class HasAttributeFilter<T> : FSharpFunc<Type, bool> {
      internal HasAttributeFilter() {}

      public override bool Invoke(Type type) {
        AttributeTypeMatcher<T> predicate = new ReflectionHelper.AttributeTypeMatcher<T>();
        // true asks for inherited attributes as well. The cast to Attribute lets the F# filter run
        // over a typed array.
        object[] customAttributes = type.GetCustomAttributes(true);
        Attribute[] array = new Attribute[customAttributes.Length];
        for (int i = 0; i < customAttributes.Length; i++) {
          array[i] = (Attribute)customAttributes[i];
        }
        return ArrayModule.Filter<Attribute>(predicate, array).Length > 0;
      }
    }

    [Serializable]
    internal class InterfaceFilter : FSharpFunc<Type, bool> {
      internal InterfaceFilter() {}

      public override bool Invoke(Type t) {
        return t.IsInterface;
      }
    }
  }
}
/// <summary>
/// Exposes LogState through global-namespace properties. The CurrentDate setter changes the shared
/// value for every reader.
/// </summary>
public static class Constants {
  public static string unhandledExcLog {
    get {
      return LogState.UnhandledExcLogFileName;
    }
  }

  internal static DateTime CurrentDate {
    get {
      return LogState.CurrentDate;
    }
    set {
      LogState.CurrentDate = value;
    }
  }

  public static object globalSqliteLock {
    get {
      return LogState.SqliteLock;
    }
  }
}
namespace BraviNo.FS.CyvaTor.Common {
  [Serializable]
  public delegate void FileChangedDelegate(object sender, FileChangedArgs args);

  public interface IAESEncryptor {
    string Encrypt(string plainText);
    string Decrypt(string cipherText);
  }
}
