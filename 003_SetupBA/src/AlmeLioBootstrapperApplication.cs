/*
 * Configures a WiX custom bootstrapper application on top of the shared setup base class. Run sets
 * global settings and then hands control to the base run. The override hooks register argument
 * handling, MSI extraction and the pages shown for install or for uninstall and repair.
 */
using Ralsaza.Common.Setup;
using Ralsaza.Common.Setup.Helpers;
using Ralsaza.Common.Setup.Views;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;

namespace SetupBA
{
    public class AlmeLioBootstrapperApplication : CustomBootstrapperApplication
    {
        protected override void Run()
        {
            try
            {
                // These settings are assigned before base.Run so that the page registration below,
                // which reads ApplicationName and SettingsDefault.DirectoryPath, sees the
                // product-specific values.
                Ralsaza.Common.Setup.Helpers.Settings.ApplicationName = "Registrera";
                Ralsaza.Common.Setup.Helpers.Settings.OldInstallerUpgradeCode = "CB9AE0B0-92F1-4242-B114-11FDB272A5BD";
                Ralsaza.Common.Setup.Helpers.Settings.OverrideDefault(new Settings.Default());

                base.Run();
            }
            catch (Exception ex)
            {
                // Any failure is logged through the engine resolved from the DI container, and
                // then the process ends with exit code -1.
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Error, string.Format("Error: {0}", ex));
                System.Environment.Exit(-1);
                throw;
            }

        }


        public override void SetupArguments()
        {
            HandleArgument("installfolder", "INSTALLFOLDER", "");

            HandleArgument_Extract("Setup.msi", new System.Collections.Generic.List<string>() { "MainApplication" });
        }

        public override void RegisterInstallPages()
        {
            // A null application name falls back to an empty string when building the destination
            // folder page.
            PageHandler.Add(new DestinationFolderPageView("INSTALLFOLDER", Ralsaza.Common.Setup.Helpers.Settings.ApplicationName ?? "", Ralsaza.Common.Setup.Helpers.Settings.SettingsDefault.DirectoryPath));
        }
        public override void RegisterUnInstallRepairPages()
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, string.Format("Register Uninstall PageOrder PackageState: {0}", State));

            AddPage(new UninstallRepairView());
        }

    }
}
