/*
 * Reads the local IIS configuration through ServerManager. Each method opens its own
 * ServerManager, disposes it before returning, and hands back only plain strings.
 */
using Microsoft.Web.Administration;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralsaza.Common.Setup.Controller
{
	public static class WebAdministrationHelper
	{
		public static List<string> GetApplications()
		{
			using (ServerManager serverManager = new ServerManager())
			{
				List<string> listApplication = new List<string>();

				serverManager.Sites.ToList().ForEach(s =>
				{
					listApplication.AddRange(s.Applications.Select(a => a.Path));
				});

				// Distinct is needed because the same path, such as "/", can be an application
				// path in several sites.
				return listApplication.Distinct().ToList();
			}
		}

		public static string GetRootPath()
		{
			using (ServerManager serverManager = new ServerManager())
			{
				// Falls back to the literal path when no site of that name exists.
				return serverManager.Sites["Default Web Site"]?.Applications[0].VirtualDirectories[0].PhysicalPath ?? "C:\\inetpub\\wwwroot";
			}
		}

		public static List<string> GetSites()
		{
			using (ServerManager serverManager = new ServerManager())
			{
				return serverManager.Sites.Select(s => s.Name).ToList();
			}
		}
	}
}
