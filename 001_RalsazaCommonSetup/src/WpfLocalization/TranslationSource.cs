using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using Ralsaza.Common.Setup.Helpers;

namespace WpfLocalization
{
    /// <summary>
    /// One string source over several ResourceManagers. A key is "&lt;ResourceManager.BaseName&gt;.&lt;name&gt;";
    /// a key that is not found comes back unchanged.
    /// </summary>
    public class TranslationSource
    {
        private readonly Dictionary<string, ResourceManager> _resourceManagers = new Dictionary<string, ResourceManager>();

        public static TranslationSource Instance { get; } = new TranslationSource();

        public CultureInfo CurrentCulture { get; set; }

        public string this[string key]
        {
            get
            {
                int dot = key.LastIndexOf('.');
                if (dot < 0 || !_resourceManagers.TryGetValue(key.Substring(0, dot), out ResourceManager resourceManager))
                {
                    return key;
                }
                return resourceManager.GetString(key.Substring(dot + 1), CurrentCulture) ?? key;
            }
        }

        public void AddResourceManager(ResourceManager resourceManager)
        {
            _resourceManagers[resourceManager.BaseName] = resourceManager;
        }

        /// <summary>
        /// "${Name}" becomes the environment variable Name and "@ApplicationName" the product name,
        /// e.g. "${SystemDrive}\Logs\@ApplicationName.log" gives "C:\Logs\Registrera.log".
        /// </summary>
        public static string ReplaceProperties(string value)
        {
            return Regex.Replace(value, @"\$\{(\w+)\}", m => Environment.GetEnvironmentVariable(m.Groups[1].Value) ?? m.Value)
                .Replace("@ApplicationName", Settings.ApplicationName);
        }
    }
}
