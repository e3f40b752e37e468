/*
 * Builds the generator parameters for the sample definition, plan and templates under a given site
 * URL, runs the generator with itself as the progress indicator, and records every progress value
 * and log line for the tests to inspect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PortalGenerator;

namespace CollabXT.Tests
{
    /// <summary>
    /// Runs the generator on the samples as the wizard does, into the SharePoint stand-in.
    /// </summary>
    internal class SamplePortal : IProgressIndicator
    {
        /// <summary>
        /// The samples folder is resolved against the directory of the running test assembly.
        /// </summary>
        public static readonly string Samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "samples");

        /// <summary>
        /// Each value the generator sets through Value is appended here in order, so Last() is the
        /// final progress.
        /// </summary>
        public readonly List<int> Progress = new List<int>();
        public readonly List<string[]> Lines = new List<string[]>();
        public readonly GeneratorParams Parms;

        public int Value { set { Progress.Add(value); } }

        public SamplePortal(string siteUrl)
        {
            Parms = Params(siteUrl);
        }

        /// <summary>
        /// Static, so tests can check the parameters without running the generator. For "portal"
        /// the site name becomes "Projektportal portal".
        /// </summary>
        public static GeneratorParams Params(string siteUrl)
        {
            GeneratorParams parms = new GeneratorParams();
            parms.ParentSiteURL = "http://localhost";
            parms.SiteURL = siteUrl;
            parms.SiteName = "Projektportal " + siteUrl;
            parms.VMXTFile = Path.Combine(Samples, "VModellXT.xml");
            parms.VMXTProjektplanFile = Path.Combine(Samples, "Projektplan.csv");
            parms.TemplatesDirectory = Path.Combine(Samples, "Vorlagen");
            return parms;
        }

        /// <summary>
        /// The log event is static, so the handler is attached only for this run. Removing it in
        /// finally keeps it from collecting lines from other runs, even when Run throws.
        /// </summary>
        public SamplePortal Run()
        {
            Generator.LogMessageReceivedHandler handler = (message, category) => Lines.Add(new[] { message, category });
            Generator.LogMessageReceived += handler;
            try
            {
                Generator.Run(Parms, this);
            }
            finally
            {
                Generator.LogMessageReceived -= handler;
            }
            return this;
        }
    }
}
