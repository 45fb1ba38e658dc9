/*
 * Tests the parts of the setup flow that run without WPF: the BootstrapperCore config that tells
 * Burn's host which application type to load, PageHandler's lookup and removal of pages, the exit
 * code kept on the model, and that every string key and message icon the code refers to exists.
 * The page tests reset PageHandler's static fields by reflection before adding pages, since those
 * fields outlive each test.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using System.Resources;
using System.Runtime.Serialization;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Ralsaza.Common.Setup.Controller;
using Ralsaza.Common.Setup.Models;
using Ralsaza.Common.Setup.ViewModels;
using Ralsaza.Common.Setup.Views;
using Ralsaza.Common.Setup.Views.ModalViews;
using WpfLocalization;
using Xunit;

namespace Ralsaza.Common.Setup.Tests
{
    public class InstallerFlowTests
    {
        /// <summary>
        /// Burn's managed host: an application domain set up from BootstrapperCore.config, in which
        /// BootstrapperCore's factory looks up the bootstrapper application's type (making one
        /// needs WPF).
        /// </summary>
        [Fact]
        public void BurnFindsTheBootstrapperThroughItsConfig()
        {
            // The config file is looked for beside the test assembly.
            string folder = Path.GetDirectoryName(typeof(InstallerFlowTests).Assembly.Location);
            // The separate domain gets that file as its configuration, so ConfigurationManager
            // inside it reads the host section from there.
            AppDomain host = AppDomain.CreateDomain("Burn", null, new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "BootstrapperCore.config") });
            try
            {
                // Runs inside the new domain; the type's name comes back as a string through
                // SetData instead of a Type crossing domains.
                host.DoCallBack(() =>
                {
                    var section = (HostSection)ConfigurationManager.GetSection("wix.bootstrapper/host");
                    // The factory's non-public static lookup is called with the assembly name from
                    // the host section.
                    var type = (Type)typeof(BootstrapperApplicationFactory).GetMethod("GetBootstrapperApplicationTypeFromAssembly", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { section.AssemblyName });
                    AppDomain.CurrentDomain.SetData("BA", type.FullName);
                });
                Assert.Equal("SetupBA.AlmeLioBootstrapperApplication", host.GetData("BA"));
            }
            finally
            {
                // Unloaded in finally so a failing assertion doesn't leave the domain behind.
                AppDomain.Unload(host);
            }
        }

        [Fact]
        public void PageIdFindsThePageAddedWithIt()
        {
            var pages = NewPages();

            // Ids start at 1 in the order pages were added: id 1 is the first page, id 3 the
            // third.
            Assert.Equal(new IPage[] { pages[0], pages[2] }, new[] { PageHandler.GetPageById(1), PageHandler.GetPageById(3) });
        }

        /// <summary>
        /// Cases: removing the current last page (current 2, remove 2) makes pages[1] current;
        /// removing a page before it (current 1, remove 0) keeps pages[1] current; removing one
        /// after it (current 1, remove 2) leaves pages[1] current.
        /// </summary>
        [Theory]
        [InlineData(2, 2, 1)]
        [InlineData(1, 0, 1)]
        [InlineData(1, 2, 1)]
        public void RemovingAPageKeepsCurrentOnAPageStillListed(int current, int removed, int stays)
        {
            var pages = NewPages(current);

            PageHandler.RemovePage(pages[removed]);

            Assert.Same(pages[stays], PageHandler.Current());
        }

        /// <summary>
        /// A fresh page list of three pages with the given one current; the pages' controllers are
        /// made without their constructor (their buttons need WPF).
        /// </summary>
        private static IPage[] NewPages(int current = 0)
        {
            // _views is set to null and _index to the wanted current index, so no page from an
            // earlier test stays listed.
            typeof(PageHandler).GetField("_views", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(PageHandler).GetField("_index", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, current);
            var pages = new IPage[] { new Page<int>(), new Page<string>(), new Page<bool>() };
            foreach (var page in pages)
                PageHandler.Add(page);
            return pages;
        }

        private sealed class Page<T> : IPage
        {
            /// <summary>
            /// GetUninitializedObject skips the constructor, so the controller's fields keep their
            /// default values.
            /// </summary>
            public InstallPageController InstallPageController { get; set; } = (InstallPageController)FormatterServices.GetUninitializedObject(typeof(InstallPageController));

            public BaseViewModel ViewModel { get; set; }
        }

        [Fact]
        public void ApplyStatusIsTheExitCodeOnTheModel()
        {
            var application = Burn.NewApplication();
            var model = new BootstrapperApplicationModel(application);
            // The view model is created only so it hooks the application's events; the test then
            // reads the model.
            new InstallViewModel(model);

            ((IBootstrapperApplication)application).OnApplyComplete(1603, ApplyRestart.None);

            // The status passed to OnApplyComplete ends up in FinalResult.
            Assert.Equal(1603, model.FinalResult);
        }

        /// <summary>
        /// Every "Ralsaza.Common.Setup.Strings.Table.Key" literal in the setup's code, read from its
        /// metadata (the pages' types don't load without WPF).
        /// </summary>
        [Fact]
        public void EveryKeyTheCodeAsksForHasItsText()
        {
            var source = TranslationSourceTests.Source();
            // The setup assembly's metadata is read from its file instead of loading its types.
            using (var pe = new PEReader(File.OpenRead(typeof(TranslationSource).Assembly.Location)))
            {
                var metadata = pe.GetMetadataReader();
                // Walks the user-string heap from its first entry until GetNextHandle gives a nil
                // handle.
                for (var handle = MetadataTokens.UserStringHandle(1); !handle.IsNil; handle = metadata.GetNextHandle(handle))
                {
                    string key = metadata.GetUserString(handle);
                    // A key has six dot-separated parts, e.g.
                    // "Ralsaza.Common.Setup.Strings.Install.Next"; since an unknown key comes back
                    // unchanged, getting the key back means its text is missing.
                    if (key.StartsWith("Ralsaza.Common.Setup.Strings.") && key.Split('.').Length == 6)
                        Assert.NotEqual(key, source[key]);
                }
            }
        }

        [Fact]
        public void EveryMessageImageHasItsIcon()
        {
            var assembly = typeof(MessageImage).Assembly;
            // Icons are looked for in the compiled WPF resources, where names are lower-case
            // paths.
            using (var resources = new ResourceReader(assembly.GetManifestResourceStream("Ralsaza.Common.Setup.g.resources")))
            {
                var names = resources.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();
                foreach (MessageImage image in Enum.GetValues(typeof(MessageImage)))
                {
                    // None needs no icon; every other value needs resources/<its name in lower
                    // case>.ico.
                    if (image != MessageImage.None)
                        Assert.Contains("resources/" + image.ToString().ToLowerInvariant() + ".ico", names);
                }
            }
        }
    }
}
