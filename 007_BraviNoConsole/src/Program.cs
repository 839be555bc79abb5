/*
 * Command-line front end that checks its arguments and hands a script plus either a project file
 * or a list of service URLs to ScrConsoleHost. Main stores the startup synchronization context in
 * Global.UISynchContext, hooks console printing of unhandled exceptions, then runs Tool. Tool.Run
 * picks the mode by whether the second argument names an existing file. If it does, the project is
 * validated and loaded with LoadProject; otherwise every argument after the first is loaded as a
 * URL with LoadUrls. The script runs only when loading reports success, and validation failures
 * print a message with usage text.
 */
using BraviNo.Lib;

namespace BraviNoConsole
{
    using System;

    using BraviNo.Scripting;
    using BraviNo.Lib.ProxyWalkers;

    using System.Collections.Generic;
    using System.Linq;

    using System.IO;

    using System.Xml;

    internal class Program
    {
        /// <summary>
        /// Marks the main thread as a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Stores whatever synchronization context is current on the startup thread in the
            // shared Global field before any tool code runs.
            Global.UISynchContext = System.Threading.SynchronizationContext.Current;

            // Only writes the exception text to the console; subscribing to this event does not
            // keep the process from terminating.
            AppDomain.CurrentDomain.UnhandledException += (o, e) => Console.WriteLine(e.ExceptionObject.ToString());

            Tool tool = new Tool(args);
            tool.Run();
        }
    }

    class Tool
    {
        /// <summary>
        /// Raw command line: index 0 is the script, and index 1 is either a project file or the
        /// first URL.
        /// </summary>
        private string[] _args;
        public Tool(string[] args)
        {
            _args = args;
        }

        public void Run()
        {
            // With fewer than two arguments, usage is printed and Run returns without doing
            // anything else.
            if(HasValidArgCount(_args))  
            {
                
                // The mode depends only on this file test, so a path to an existing project file
                // selects project mode and a service URL, not being a file, falls through to URL
                // mode.
                if (File.Exists(_args[1]))
                {
                    if (!ValidateProject(_args))
                    {
                        return;
                    }

                    string scriptFile = _args[0];
                    string projectFile = _args[1];

                    ScrConsoleHost host = new ScrConsoleHost(scriptFile, projectFile);
                    // RunScript is reached only when LoadProject returns true.
                    if (host.LoadProject())
                    {
                        host.RunScript();
                    }

                    // Returning here keeps the URL branch from running; arguments after the second
                    // are ignored in project mode.
                    return;
                }
                else
                {
                    if (ValidateUrls(_args))
                    {
                        string scriptFile = _args[0];
                        // Skip(1) keeps args[1] onward, so a script followed by three URLs yields
                        // a list of three.
                        List<string> urls = _args.Skip(1).ToList();

                        ScrConsoleHost host = new ScrConsoleHost(scriptFile, urls);
                        if (host.LoadUrls())
                        {
                            host.RunScript();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text rather than printing it; each caller writes it with Console.WriteLine.
        /// </summary>
        private static string PrintUsage()
        {
            return @"

USAGE : BraviNoConsole.exe <Script file> <Url> [Other urls]
        BraviNoConsole.exe <Script file> <*.bravinoproject.xml file>

For example:
     BravinoConsole.exe C:\MyScripts\MyTest.py http://localhost:42/MyService.svc
     BravinoConsole.exe C:\MyScripts\MyTest.py http://localhost:42/MyService.svc http://www.services.example/twitter/TwitterSvc.svc
     BravinoConsole.exe C:\MyScripts\MyTest.py http://localhost:42/MyService.svc http://www.services.example/twitter/TwitterSvc.svc net.tcp://localhost:181/MySvc

    or

    BravinoConsole.exe C:\MyScripts\MyTest.py C:\MyTests\MyTestProject.bravinoproject.xml

---------
Required:
---------

   The 1st argument is always the script file.  The 2nd argument can either be a service URL
   or a BraviNo project file.

   <Script file> : This is the script that will be executed by the console application
   <Url>         : This URL points to a Service that will be used in the script
   <bravinoproject.xml file> : This is the BraviNoProject file created using the GUI.

--------
Optional
--------

   [Other URLs]  : These are the urls that will be accessed from the script and is
                   different from the initial <Url> parameter

                 : This can only be used if the 2nd argument is a URL and not a BraviNoProject file.

";
        }

        /// <summary>
        /// Checks only the count, not what the arguments contain.
        /// </summary>
        private bool HasValidArgCount(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("BraviNoConsole.exe requires at least 2 parameters. ");
                Console.WriteLine(PrintUsage());
                return false;
            }
            return true;
        }

        /// <summary>
        /// isValid stays false unless the XML load succeeds, so a missing file or a parse error
        /// returns false; the script is checked first, so its problems are reported before project
        /// problems.
        /// </summary>
        private bool ValidateProject(string[] args)
        {
            bool isValid = false;

            if (HasValidArgCount(args))
            {    
                if (!ValidateScriptParameter(args))
                {
                    return false;
                }

                string projectFile = args[1];
                
                if (!File.Exists(projectFile))
                {
                    Console.WriteLine(projectFile + " does not exist.");
                    Console.WriteLine(PrintUsage());
                }
                else
                {
                    if (!projectFile.EndsWith("bravinoproject.xml"))
                    {
                        Console.WriteLine(projectFile + " does not end with *.bravinoproject.xml");
                        Console.WriteLine(PrintUsage());
                    }

                    // Try to load the project file.
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // Parsing confirms the file is well-formed XML; the document is then
                        // discarded and the host does the real loading.
                        doc.Load(projectFile);

                        isValid = true;
                    }
                    catch (Exception)
                    {
                        Console.WriteLine(projectFile + " is not a valid XML file.");
                        Console.WriteLine(PrintUsage());
                    }
                }
            }

            return isValid;
        }

        private bool ValidateScriptParameter(string[] args)
        {
            string scriptFile = args[0];

            // EndsWith here is a case-sensitive comparison, so a name ending in ".PY" is rejected;
            // the extension is checked before existence.
            if (!Path.GetFileName(scriptFile).EndsWith(".py"))
            {
                Console.WriteLine("At the moment, only IronPython (v2.6) Scripts (*.py) are supported. Sorry.");
                Console.WriteLine(PrintUsage());
                return false;
            }

            if (!File.Exists(args[0]))
            {
                Console.WriteLine("File " + args[0] + " does not exist!");
                Console.WriteLine(PrintUsage());
                return false;
            }
            return true;
        }

        /// <summary>
        /// In URL mode only the argument count and the script are checked; the URLs are passed on
        /// to the host as given.
        /// </summary>
        private bool ValidateUrls(string[] args)
        {
            if (!HasValidArgCount(args))
                return false;

            return ValidateScriptParameter(args);
        }
    }
}
