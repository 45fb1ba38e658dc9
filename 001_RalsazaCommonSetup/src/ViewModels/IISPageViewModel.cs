/*
 * Backs the IIS settings page of the installer. The constructor runs three checks in a fixed
 * order: administrator rights, a running IIS web service and the ASP.NET 4.5 registry flag. Any
 * check that fails shows a modal message. It then reads application pools, sites and physical
 * paths from IIS, picks default selections and derives a default install directory. Every bindable
 * property raises a change notification when set. Each Wix* getter copies the current property
 * values into its shared WixParameters object at the moment it is read, so the installer receives
 * whatever the page holds at that time.
 */
using Ralsaza.Common.Setup.Attributes;
using Ralsaza.Common.Setup.Controller;
using static Ralsaza.Common.Setup.Helpers.Settings;
using Ralsaza.Common.Setup.Strings;
using Ralsaza.Common.Setup.Views.ModalViews;
using Ralsaza.Common.Setup.Wix;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using WpfLocalization;

namespace Ralsaza.Common.Setup.ViewModels
{
    [WixGroup("IISPage")]
    public class IISPageViewModel : BaseViewModel
    {
        private string _applicationPool = SettingsDefault.IISPage_ApplicationPool;

        private ObservableCollection<string> _applicationPools =
            new ObservableCollection<string>();

        private string _directoryPath = SettingsDefault.IISPage_DirectoryPath;
        private bool _existingAppPool;
        private Visibility _iisVisibility;
        private bool _isNextAvailable;
        /// <summary>
        /// The log path default is the settings value after TranslationSource.ReplaceProperties has
        /// expanded it. WixLogPath reads this field directly.
        /// </summary>
        private string _logPath = TranslationSource.ReplaceProperties(SettingsDefault.Log_Path);
        private bool _newAppPool;
        private Visibility _noIisVisibility;
        private int _port = 80;

        private string _selectedApplicationPool;
        private string _selectedSite;
        private string _selectedWwwDirectory;

        private ObservableCollection<string> _sites = new ObservableCollection<string>();

        private string _virtualDirectory = SettingsDefault.IISPage_VirtualDirectory;

        private ObservableCollection<string> _wwwDirectories = new ObservableCollection<string>();

        // WIX parameters
        private WixParameters _wixApplicationPool = new WixParameters(nameof(_wixApplicationPool)) { Name = "WEB_APP_POOL_NAME", Value = "" };

        /// <summary>
        /// Each WixParameters object is created once with its field name and an installer property
        /// name, and its Value stays empty until the matching Wix* getter fills it in.
        /// </summary>
        private WixParameters _wixDirectoryPath = new WixParameters(nameof(_wixDirectoryPath)) { Name = "INSTALLFOLDER", Value = "" };
        private WixParameters _wixLogPath = new WixParameters(nameof(_wixLogPath)) { Name = "LOG_PATH", Value = "" };
        private WixParameters _wixSelectedSite = new WixParameters(nameof(_wixSelectedSite)) { Name = "WEB_SITE", Value = "" };
        private WixParameters _wixVirtualDirectory = new WixParameters(nameof(_wixVirtualDirectory)) { Name = "WEB_VD", Value = "" };

        public IISPageViewModel()
        {
            // A failed check does not skip the later ones in this constructor. Each failure passes
            // its own caption key, message key and image to the modal helper: Error for missing
            // administrator rights and Info for the two IIS checks.
            if (!CustomBootstrapperApplication.IsAdmin())
            {
                Views.ModalViews.OkModalWindow.handleExitMessage(
                    "NotAdministratorCaption",
                    "NotAdministratorMessage",
                    "OkModalWindow", Views.ModalViews.MessageImage.Error);
            }

            // A stopped w3svc service is treated the same as IIS not being installed, because
            // CheckForIIS accepts only the Running status.
            if (!CheckForIIS())
            {
                Views.ModalViews.OkModalWindow.handleExitMessage(
                    "IISNotInstalledrCaption",
                    "IISNotInstalledMessage",
                    "OkModalWindow", Views.ModalViews.MessageImage.Info);
            }

            if (!CheckASPNet45Installed())
            {
                Views.ModalViews.OkModalWindow.handleExitMessage(
                    "AspNET45NotInstalledrCaption",
                    "AspNET45NotInstallMessage",
                    "OkModalWindow", Views.ModalViews.MessageImage.Info);
            }

            // The IIS panel is made visible and the no-IIS panel collapsed whatever the checks
            // above returned.
            LoadIISData();
            NoIISVisibility = Visibility.Collapsed;
            IISVisibility = Visibility.Visible;

            var installPath = WebAdministrationHelper.GetRootPath();
            // If the helper returns a root such as "%SystemDrive%\inetpub\wwwroot", the token is
            // replaced by the value of the systemdrive environment variable, for example
            // "C:\inetpub\wwwroot".
            installPath = installPath.Replace("%SystemDrive%", Environment.GetEnvironmentVariable("systemdrive"));
            // A derived path is used only when the settings default is empty or whitespace. With
            // root "C:\inetpub\wwwroot" and virtual directory "App", DirectoryPath becomes
            // "C:\inetpub\wwwroot\App". The value comes from _virtualDirectory, which still holds
            // its settings default at this point.
            if (string.IsNullOrWhiteSpace(DirectoryPath))
            {
                DirectoryPath = $"{installPath}\\{_virtualDirectory}";
            }
        }

        /// <summary>
        /// These setters raise PropertyIsChanged on every assignment, even when the value has not
        /// changed.
        /// </summary>
        public string ApplicationPool
        {
            get => _applicationPool;
            set
            {
                _applicationPool = value;
                PropertyIsChanged(nameof(ApplicationPool));
            }
        }

        public ObservableCollection<string> ApplicationPools
        {
            get => _applicationPools;
            set
            {
                _applicationPools = value;
                PropertyIsChanged(nameof(ApplicationPools));
            }
        }

        public string DirectoryPath
        {
            get => _directoryPath;
            set
            {
                _directoryPath = value;
                PropertyIsChanged(nameof(DirectoryPath));
            }
        }

        public bool ExistingAppPool
        {
            get => _existingAppPool;
            set
            {
                _existingAppPool = value;
                PropertyIsChanged(nameof(ExistingAppPool));
            }
        }

        public Visibility IISVisibility
        {
            get => _iisVisibility;
            set
            {
                _iisVisibility = value;
                PropertyIsChanged(nameof(IISVisibility));
            }
        }

        public bool IsNextAvailable
        {
            get => _isNextAvailable;
            set
            {
                _isNextAvailable = value;
                PropertyIsChanged(nameof(IsNextAvailable));
            }
        }

        public string LogPath
        {
            get => _logPath;
            set
            {
                _logPath = value;
                PropertyIsChanged(nameof(LogPath));
            }
        }

        public bool NewAppPool
        {
            get => _newAppPool;
            set
            {
                _newAppPool = value;
                PropertyIsChanged(nameof(NewAppPool));
            }
        }

        public Visibility NoIISVisibility
        {
            get => _noIisVisibility;
            set
            {
                _noIisVisibility = value;
                PropertyIsChanged(nameof(NoIISVisibility));
            }
        }

        public int Port
        {
            get => _port;
            set
            {
                _port = value;
                PropertyIsChanged(nameof(Port));
            }
        }

        public string SelectedApplicationPool
        {
            get => _selectedApplicationPool;
            set
            {
                _selectedApplicationPool = value;
                PropertyIsChanged(nameof(SelectedApplicationPool));
            }
        }

        public string SelectedSite
        {
            get => _selectedSite;
            set
            {
                _selectedSite = value;
                PropertyIsChanged(nameof(SelectedSite));
            }
        }

        public string SelectedWwwDirectory
        {
            get => _selectedWwwDirectory;
            set
            {
                _selectedWwwDirectory = value;
                PropertyIsChanged(nameof(SelectedWwwDirectory));
            }
        }

        public ObservableCollection<string> Sites
        {
            get => _sites;
            set
            {
                _sites = value;
                PropertyIsChanged(nameof(Sites));
            }
        }

        public string VirtualDirectory
        {
            get => _virtualDirectory;
            set
            {
                _virtualDirectory = value;
                PropertyIsChanged(nameof(VirtualDirectory));
            }
        }

        public ObservableCollection<string> WwwDirectories
        {
            get => _wwwDirectories;
            set
            {
                _wwwDirectories = value;
                PropertyIsChanged(nameof(WwwDirectories));
            }
        }

        /// <summary>
        /// This getter sends the pool picked from the list when ExistingAppPool is true. Otherwise
        /// it sends the name typed into ApplicationPool. Reading the property changes the shared
        /// parameter object as well as returning it.
        /// </summary>
        public WixParameters WixApplicationPool
        {
            get
            {
                _wixApplicationPool.Value = ExistingAppPool ? SelectedApplicationPool : ApplicationPool;
                return _wixApplicationPool;
            }
        }

        public WixParameters WixDirectoryPath
        {
            get
            {
                _wixDirectoryPath.Value = DirectoryPath;
                return _wixDirectoryPath;
            }
        }

        /// <summary>
        /// This getter reads the backing field rather than the property, so it returns the same
        /// value either way.
        /// </summary>
        public WixParameters WixLogPath
        {
            get
            {
                _wixLogPath.Value = _logPath;
                return _wixLogPath;
            }
        }

        public WixParameters WixSelectedSite
        {
            get
            {
                _wixSelectedSite.Value = SelectedSite;
                return _wixSelectedSite;
            }
        }

        public WixParameters WixVirtualDirectory
        {
            get
            {
                _wixVirtualDirectory.Value = VirtualDirectory;
                return _wixVirtualDirectory;
            }
        }

        // Check for ASPNet45
        private bool CheckASPNet45Installed()
        {
            // Registry.GetValue returns null when the key is missing and the default 0 when only
            // the value is missing. A value that is not an int also gives null after the "as int?"
            // cast. Only a stored value of exactly 1 makes the result true.
            return (Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\InetStp\Components", "ASPNET45", 0) as int?) == 1;
        }

        // Check for IIS is installed on the machine.
        private bool CheckForIIS()
        {
            try
            {
                // Constructing the controller with an unknown service name does not throw. Reading
                // Status does throw InvalidOperationException, and the catch below turns that into
                // false.
                using (var serviceController = new ServiceController("w3svc"))
                {
                    return serviceController?.Status == ServiceControllerStatus.Running;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        private void LoadIISData()
        {
            // The collections are replaced through their fields rather than their properties, so
            // no change notification is raised for the new instances. Later additions go through
            // the properties, which return these same objects.
            _wwwDirectories = new ObservableCollection<string>();

            using (var serverManager = new Microsoft.Web.Administration.ServerManager())
            {
                var applicationPools = serverManager.ApplicationPools;

                _applicationPools = new ObservableCollection<string>();
                // Only pools whose managed runtime is "v4.0" are listed, sorted by name. For
                // example, pools B (v4.0), A (v4.0) and C (v2.0) give the list A, B.
                applicationPools
                    .Where(a => a.ManagedRuntimeVersion == "v4.0")
                    .OrderBy(a => a.Name)
                    .ToList()
                    .ForEach(p => _applicationPools.Add(p.Name));

                // Prefers the first pool starting with "ralsaza", then one starting with
                // "DefaultAppPool", ignoring case. With neither, the selection is "".
                SelectedApplicationPool = _applicationPools.FirstOrDefault(p => p.StartsWith("ralsaza", StringComparison.CurrentCultureIgnoreCase)) ?? _applicationPools.FirstOrDefault(p => p.StartsWith("DefaultAppPool", StringComparison.CurrentCultureIgnoreCase)) ?? "";

                // This stays empty unless a site named exactly "Ralsaza" (ignoring case) is found.
                // The check below depends on that.
                var apptusPath = string.Empty;
                foreach (var site in serverManager.Sites)
                {
                    // Sites is not cleared first, so site names are appended to whatever the
                    // collection already holds.
                    Sites.Add(site.Name);
                    if (site.Name.Equals("Ralsaza", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Takes the physical path of the first virtual directory of the site's
                        // first application. If more than one site matches, the last one wins.
                        apptusPath = site.Applications[0].VirtualDirectories[0].PhysicalPath;
                    }

                    foreach (var app in site.Applications)
                    {
                        // Only the first virtual directory of each application is read, so each
                        // application must have at least one. Duplicate paths are skipped with a
                        // case-sensitive string match, so paths that differ only in case both
                        // appear.
                        if (!WwwDirectories.Contains(app.VirtualDirectories[0].PhysicalPath))
                        {
                            WwwDirectories.Add(app.VirtualDirectories[0].PhysicalPath);
                        }
                    }
                }

                // Prefers a site whose name starts with "ralsaza", otherwise takes the first site
                // IIS reports. With no sites, the selection is "".
                SelectedSite = Sites.FirstOrDefault(s => s.StartsWith("ralsaza", StringComparison.CurrentCultureIgnoreCase)) ?? Sites.FirstOrDefault() ?? "";
                // The folder selection is set only when a Ralsaza site was found.
                if (apptusPath != string.Empty)
                    SelectedWwwDirectory = apptusPath;
            }
        }
    }
}
