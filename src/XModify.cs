/*
 * Runs every .js file in the Scripts folder, each in its own JavaScript context with Function.js
 * put first, exposing a fresh XDocument as xdocument and an XConsole as Console. Writing is
 * deferred: documents are saved only after all scripts have run, and only those whose script
 * called Save. An exception stops the whole run and is logged as fatal, so a failure while running
 * any script means no document is saved, including those from earlier scripts.
 */
using Noesis.Javascript;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using log4net;
using log4net.Config;
using System.Security.Permissions;

[assembly: XmlConfigurator(ConfigFile = "log4net.config")]

namespace XModify
{
    [Serializable]
    public class XModify
    {
        public bool IsDebug { get; set; }
       ILog log = LogManager.GetLogger(typeof(XModify));
       public XModify()
        {
        }

        public void Start()
        {
            log.Info("Start:" + DateTime.Now.ToString());
            // Relative to the working directory; a missing Scripts folder throws here, outside the
            // try, so it is not caught or logged.
            string[] scriptFiles = Directory.GetFiles("Scripts", "*.js");
            log.Info("SCRIPT FILES COUNT: " + scriptFiles.Length);
            log.Info("SCRIPT FILES: \r\n\t" + string.Join("\r\n\t", scriptFiles));
            if (scriptFiles.Length == 0)
            {
                log.Info("NOT SCRIPT FILES FOR EXCUTE");
                return;
            }
           
            try
            {

                var items = new List<XDocument>();
                // Scripts run in the order Directory.GetFiles returns, which is not guaranteed to
                // be sorted.
                foreach (string file in scriptFiles)
                {
                   items.Add(Execute(file));
                }
                foreach (var doc in items)
                {
                    if (doc.SaveChanges)
                    {
                        doc.SaveToFile();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Fatal(DateTime.Now.ToString() + ":script run error:", ex);
                Console.WriteLine(ex.Message);
                if (IsDebug)
                {
                    // In debug mode waits for a key so the error stays readable.
                    Console.ReadKey();
                }
            }
        }

        XDocument Execute(string scriptFile)
        {
            XDocument doc=new XDocument();
            using (var ctx = new JavascriptContext())
            {
                ctx.SetParameter("xdocument", doc);
                ctx.SetParameter("Console", new XConsole());
                var scriptString = new StringBuilder();
                // Function.js is read again for each script and placed first, so its definitions
                // exist before the script's own code runs.
                scriptString.AppendLine(File.ReadAllText("Function.js"));
                scriptString.AppendLine(File.ReadAllText(scriptFile));
                ctx.Run(scriptString.ToString());
            }
            // The context is disposed, but doc outlives it and keeps the loaded XML and the save
            // flag.
            return doc;
        }

       
    }
}
