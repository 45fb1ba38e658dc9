/*
 * Tests TranslationSource against the setup's real string tables: each type in the Strings
 * namespace has a resource table, and its full name is the key prefix. Source registers those
 * tables on the shared Instance and is also called by other test classes to get translated text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Ralsaza.Common.Setup.Helpers;
using WpfLocalization;
using Xunit;

namespace Ralsaza.Common.Setup.Tests
{
    public class TranslationSourceTests
    {
        private const string Strings = "Ralsaza.Common.Setup.Strings.";

        /// <summary>
        /// The string table types, found as CustomBootstrapperApplication.InitializeLocalization finds
        /// them (less the WPF types, which don't load under Mono).
        /// </summary>
        private static Type[] Tables()
        {
            Type[] types;
            try
            {
                // GetTypes throws when some types can't load; the loaded ones are then in e.Types,
                // with null for each that failed, hence the null check below.
                types = typeof(CustomBootstrapperApplication).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            return types.Where(t => t?.Namespace == "Ralsaza.Common.Setup.Strings").ToArray();
        }

        internal static TranslationSource Source()
        {
            // AddResourceManager replaces the entry with the same BaseName, so repeated calls
            // still leave one manager per table.
            Tables().ToList().ForEach(t => TranslationSource.Instance.AddResourceManager(new ResourceManager(t.FullName, t.Assembly)));
            return TranslationSource.Instance;
        }

        [Fact]
        public void EveryStringsTypeHasItsTable()
        {
            Assert.NotEmpty(Tables());
            foreach (Type type in Tables())
            {
                // With tryParents false, GetResourceSet gives null when the type has no neutral
                // table of its own.
                Assert.NotNull(new ResourceManager(type.FullName, type.Assembly).GetResourceSet(CultureInfo.InvariantCulture, true, false));
            }
        }

        [Fact]
        public void KeyGivesTextOfItsTable()
        {
            // The indexer splits at the last dot: table "…Strings.Install", key "Next".
            Assert.Equal("Next", Source()[Strings + "Install.Next"]);
        }

        [Fact]
        public void UnknownKeyComesBackAsKey()
        {
            // Both a missing key in a known table and an unknown table give the key back
            // unchanged.
            Assert.Equal(Strings + "Install.NoSuchKey", Source()[Strings + "Install.NoSuchKey"]);
            Assert.Equal(Strings + "NoSuchTable.StepTitle", Source()[Strings + "NoSuchTable.StepTitle"]);
        }

        [Fact]
        public void ReplacePropertiesFillsEnvironmentAndApplicationName()
        {
            // Both inputs are fixed so the expected "C:\Logs\Registrera.log" doesn't depend on the
            // machine running the test.
            Environment.SetEnvironmentVariable("SystemDrive", "C:");
            Settings.ApplicationName = "Registrera";

            Assert.Equal(@"C:\Logs\Registrera.log", TranslationSource.ReplaceProperties(Settings.SettingsDefault.Log_Path));
        }
    }
}
