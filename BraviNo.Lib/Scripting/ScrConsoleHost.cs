/*
 * Loads service clients for a script and runs it with them. The project-file constructor pairs
 * with LoadProject and the URL-list constructor with LoadUrls; either must come before RunScript.
 * Clients from every URL pile up in proxies, which RunScript exposes to the script. Both load
 * methods return false on the first problem and print why, so the caller can skip the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BraviNo.Lib.ProxyWalkers;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace BraviNo.Scripting
{
    /// <summary>
    /// Runs an IronPython script with the clients of the services it is given, in the variable
    /// proxies: a list in the order of the URLs, one client per endpoint a service publishes.
    /// </summary>
    public class ScrConsoleHost
    {
        private readonly string scriptFile;
        private readonly string projectFile;
        private List<string> urls;
        /// <summary>
        /// Filled by LoadUrls and read by RunScript. It only grows, so a second load adds another
        /// set of clients.
        /// </summary>
        private readonly List<object> proxies = new List<object>();

        public ScrConsoleHost(string scriptFile, string projectFile)
        {
            this.scriptFile = scriptFile;
            this.projectFile = projectFile;
        }

        public ScrConsoleHost(string scriptFile, List<string> urls)
        {
            this.scriptFile = scriptFile;
            this.urls = urls;
        }

        /// <summary>
        /// Loads the services the project file lists: &lt;BraviNoProject&gt;&lt;Service Url="..."/&gt;...
        /// </summary>
        public bool LoadProject()
        {
            XmlDocument project = new XmlDocument();
            project.Load(projectFile);
            // The XPath yields every Url attribute in document order. A project with another root
            // element or no Service elements gives an empty list.
            urls = project.SelectNodes("/BraviNoProject/Service/@Url").Cast<XmlNode>().Select(url => url.Value).ToList();
            if (urls.Count == 0)
            {
                Console.WriteLine(projectFile + " names no service.");
                return false;
            }
            return LoadUrls();
        }

        public bool LoadUrls()
        {
            foreach (string url in urls)
            {
                try
                {
                    proxies.AddRange(ProxyWalker.CreateClients(url));
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unable to load the service at " + url + ": " + e.Message);
                    // Clients from URLs before the failing one stay in proxies, and the remaining
                    // URLs are not tried.
                    return false;
                }
            }
            return true;
        }

        public void RunScript()
        {
            ScriptEngine engine = Python.CreateEngine();
            ScriptScope scope = engine.CreateScope();
            scope.SetVariable("proxies", proxies);
            try
            {
                engine.ExecuteFile(scriptFile, scope);
            }
            catch (Exception e)
            {
                // Prints the script's error as a Python traceback instead of throwing. Output the
                // script printed before the error is kept.
                Console.WriteLine(engine.GetService<ExceptionOperations>().FormatException(e));
            }
        }
    }
}
