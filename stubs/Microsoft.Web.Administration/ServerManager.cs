// Stand-in for Microsoft.Web.Administration (IIS): reads sites and application pools from IIS's
// applicationHost.config; only the members the setup library calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public sealed class ServerManager : IDisposable
    {
        public ServerManager()
        {
            string path = Environment.ExpandEnvironmentVariables(@"%windir%\System32\inetsrv\config\applicationHost.config");
            XElement host = File.Exists(path) ? XDocument.Load(path).Root?.Element("system.applicationHost") : null;
            if (host == null) return;
            string runtime = host.Element("applicationPools")?.Element("applicationPoolDefaults")?.Attribute("managedRuntimeVersion")?.Value ?? "v4.0";
            ApplicationPools.AddRange(host.Element("applicationPools")?.Elements("add").Select(p => new ApplicationPool
            {
                Name = (string)p.Attribute("name"),
                ManagedRuntimeVersion = (string)p.Attribute("managedRuntimeVersion") ?? runtime
            }) ?? Enumerable.Empty<ApplicationPool>());
            foreach (XElement s in host.Element("sites")?.Elements("site") ?? Enumerable.Empty<XElement>())
            {
                Site site = new Site { Name = (string)s.Attribute("name") };
                foreach (XElement a in s.Elements("application"))
                {
                    Application application = new Application { Path = (string)a.Attribute("path") };
                    application.VirtualDirectories.AddRange(a.Elements("virtualDirectory").Select(v => new VirtualDirectory
                    {
                        Path = (string)v.Attribute("path"),
                        PhysicalPath = (string)v.Attribute("physicalPath")
                    }));
                    site.Applications.Add(application);
                }
                Sites.Add(site);
            }
        }

        public List<ApplicationPool> ApplicationPools { get; } = new List<ApplicationPool>();

        public SiteCollection Sites { get; } = new SiteCollection();

        /// <summary>
        /// Does nothing in this stub, unlike Microsoft.Web.Administration, whose ServerManager
        /// releases its hold on the IIS configuration system when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class SiteCollection : List<Site>
    {
        public Site this[string name] => Find(s => s.Name == name);
    }

    public sealed class Site
    {
        public string Name { get; set; }
        public List<Application> Applications { get; } = new List<Application>();
    }

    public sealed class Application
    {
        public string Path { get; set; }
        public List<VirtualDirectory> VirtualDirectories { get; } = new List<VirtualDirectory>();
    }

    public sealed class VirtualDirectory
    {
        public string Path { get; set; }
        public string PhysicalPath { get; set; }
    }

    public sealed class ApplicationPool
    {
        public string Name { get; set; }
        public string ManagedRuntimeVersion { get; set; }
    }
}
