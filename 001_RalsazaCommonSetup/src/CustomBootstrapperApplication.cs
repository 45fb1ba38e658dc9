/*
 * Drives a WiX bootstrapper run. Run fills a SimpleInjector container with singletons, sets the UI
 * culture, default engine variables and subclass arguments, and may run an extraction and exit. It
 * then hooks engine events, detects package state and picks either the install flow or the
 * uninstall/repair flow. Interactive flows queue pages in PageHandler, show a WPF window and pump
 * the dispatcher until the UI shuts it down. Silent flows pump the dispatcher while the event
 * handlers chain detect, plan and apply, and ApplyComplete shuts the loop down. The handlers share
 * State, the OperationStatus singleton and the static Settings.
 */
using Ralsaza.Common.Setup.Enumerations;
using Ralsaza.Common.Setup.Helpers;
using Ralsaza.Common.Setup.Models;
using Ralsaza.Common.Setup.ViewModels;
using Ralsaza.Common.Setup.Views;
using Ralsaza.Common.Setup.Views.ModalViews;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using SimpleInjector;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Linq;
using WpfLocalization;

namespace Ralsaza.Common.Setup
{
    /// <summary>
    /// Subclasses supply their pages and argument handling through the three abstract members. Run
    /// calls SetupArguments after the container and default variables exist. It calls
    /// RegisterInstallPages between the start/license pages and the confirm/ready/progress pages.
    /// </summary>
    public abstract class CustomBootstrapperApplication : BootstrapperApplication
    {
        /// <summary>
        /// Used to find both the root element and each package element. If the manifest uses a
        /// different namespace, ApplicationData returns null and InitializeApplicationData throws
        /// on Descendants.
        /// </summary>
        private readonly XNamespace _manifestNamespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

        /// <summary>
        /// Set only by SetUpWindow. StartWindow dereferences both fields, so SetUpWindow must run
        /// first.
        /// </summary>
        private BootstrapperApplicationModel model;
        private InstallView view;

        protected CustomBootstrapperApplication()
        {
        }

        /// <summary>
        /// When true, a plain Install launch always takes the install flow, even if related bundles
        /// were recorded or the package is already present.
        /// </summary>
        public static bool AlwaysDoInstallation { get; set; }

        /// <summary>
        /// Package ids whose detect-complete results are ignored when choosing State. They are
        /// compared with exact string equality and must be filled before Run starts detection.
        /// </summary>
        public static List<string> ExcludedPackages { get; set; } = new List<string>();

        /// <summary>
        /// Keyed by display name, so two packages with the same name, or one with no DisplayName,
        /// make Dictionary.Add throw.
        /// </summary>
        public IDictionary<string, PackageInfo> Packages { get; set; } = new Dictionary<string, PackageInfo>();

        /// <summary>
        /// Re-reads and re-parses the file beside this assembly on every access. It returns null
        /// when no root element in the manifest namespace exists.
        /// </summary>
        public XElement ApplicationData
        {
            get
            {
                string dataPath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "BootstrapperApplicationData.xml");
                using (StreamReader reader = new StreamReader(dataPath))
                {
                    return XDocument.Parse(reader.ReadToEnd()).Element(_manifestNamespace + "BootstrapperApplicationData");
                }
            }
        }

        /// <summary>
        /// Stays Unknown until SetPackageDetectedState accepts a package result. GetStatus polls it
        /// and Run treats Unknown after the wait as a failure.
        /// </summary>
        public PackageState State { get; private set; }

        public abstract void RegisterInstallPages();

        public abstract void RegisterUnInstallRepairPages();

        public abstract void SetupArguments();

        /// <summary>
        /// Tests whether the current token is in the built-in Administrators role. Under UAC, a
        /// non-elevated process reports false.
        /// </summary>
        public static bool IsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public void AddPage(IPage page)
        {
            PageHandler.Add(page);
        }

        /// <summary>
        /// Appends the IIS page and then the database settings page after whatever is queued. When
        /// called from RegisterInstallPages, they land after the license page and before the
        /// confirm page.
        /// </summary>
        public void DefaultIISInstall()
        {
            PageHandler.Add(new IISPageView());
            PageHandler.Add(new DatabaseConnectionSettingsView());
        }

        /// <summary>
        /// Resolves the container's single ArgumentHelper, so InitializeDI must have run. Run
        /// guarantees this before SetupArguments.
        /// </summary>
        public void HandleArgument(string argument, string engineVar, string defaultValue = "")
        {
            DIHelper.Container.GetInstance<ArgumentHelper>().HandleArgument(argument, engineVar, defaultValue);
        }

        /// <summary>
        /// Setting ShouldDoExtract makes ExecuteExtracts, which Run calls right after
        /// SetupArguments, run the MSI extractor.
        /// </summary>
        public void HandleArgument_Extract(string argument, string msiName, List<string> features)
        {
            ArgumentHelper argumentHelper = DIHelper.Container.GetInstance<ArgumentHelper>();
            argumentHelper.HandleArgument(argument, msiName, features);
            argumentHelper.ShouldDoExtract = true;
        }

        /// <summary>
        /// Passes the whole command line to the helper instead of a single named argument.
        /// </summary>
        public void HandleArgument_Extract(string msiName, List<string> features)
        {
            ArgumentHelper argumentHelper = DIHelper.Container.GetInstance<ArgumentHelper>();
            argumentHelper.HandleArgument_Extract(Command.GetCommandLineArgs(), msiName, features);
            argumentHelper.ShouldDoExtract = true;
        }

        /// <summary>
        /// Copies one argument's value into two engine variables, each with an empty default.
        /// </summary>
        public void HandleArgumentToDualVars(string argument, string engineVar, string engineVar2)
        {
            ArgumentHelper argumentHelper = DIHelper.Container.GetInstance<ArgumentHelper>();
            argumentHelper.HandleArgument(argument, engineVar, string.Empty);
            argumentHelper.HandleArgument(argument, engineVar2, string.Empty);
        }

        /// <summary>
        /// Parsing happens before the PackageType check, so a missing or non-numeric size or
        /// version throws even for packages that are then skipped. A type other than Exe or Msi is
        /// still added, keeping PackageInfo's default PackageType.
        /// </summary>
        public void InitializeApplicationData()
        {
            foreach (XElement packageElement in ApplicationData.Descendants(_manifestNamespace + "WixPackageProperties"))
            {
                PackageInfo packageInfo = new PackageInfo
                {
                    Name = packageElement.Attribute("DisplayName")?.Value,
                    PackageSize = uint.Parse(packageElement.Attribute("PackageSize")?.Value),
                    InstallSize = uint.Parse(packageElement.Attribute("InstalledSize")?.Value),
                    Version = new Version(packageElement.Attribute("Version")?.Value)
                };

                string packageType = packageElement.Attribute("PackageType")?.Value;
                if (string.IsNullOrEmpty(packageType))
                {
                    continue;
                }

                if (packageType.Equals("Exe"))
                {
                    packageInfo.PackageType = PackageType.Exe;
                }
                if (packageType.Equals("Msi"))
                {
                    packageInfo.PackageType = PackageType.Msi;
                }
                Packages.Add(packageInfo.Name, packageInfo);
            }
        }

        /// <summary>
        /// Registrations with Lifestyle.Singleton create their instance on first resolve and reuse
        /// it. InstallViewModel therefore gets the same BootstrapperApplicationModel that
        /// SetUpWindow later reads. SimpleInjector locks the container after the first resolve, so
        /// overrides must register before anything calls GetInstance.
        /// </summary>
        public virtual void InitializeDI()
        {
            // All registrations are singletons. The Dispatcher is the Run thread's, taken here,
            // because a silent run shuts it down from Burn's engine thread (ApplyComplete).
            DIHelper.Container.RegisterInstance(Dispatcher.CurrentDispatcher);
            // The lambda reads the Engine property at resolve time, not at registration time.
            DIHelper.Container.Register<Engine>(() => Engine, Lifestyle.Singleton);
            DIHelper.Container.Register<BootstrapperApplication>(() => this, Lifestyle.Singleton);
            DIHelper.Container.Register<OperationStatus>(() => new OperationStatus(), Lifestyle.Singleton);
            DIHelper.Container.Register<ArgumentHelper>(() => new ArgumentHelper(Command), Lifestyle.Singleton);
            DIHelper.Container.Register<BootstrapperApplicationModel>(() => new BootstrapperApplicationModel(this), Lifestyle.Singleton);
            DIHelper.Container.Register<InstallViewModel>(() => new InstallViewModel(DIHelper.Container.GetInstance<BootstrapperApplicationModel>()), Lifestyle.Singleton);
            DIHelper.Container.Register<MsiFileExtractor>(() => new MsiFileExtractor(DIHelper.Container.GetInstance<BootstrapperApplication>()), Lifestyle.Singleton);
        }

        /// <summary>
        /// Matches "-lang" exactly and case-sensitively. For example, "-lang de-DE" selects de-DE,
        /// while a trailing "-lang" with no value falls back to the installed UI culture. An
        /// unknown culture name makes CultureInfo throw.
        /// </summary>
        public virtual void InitializeLocalization()
        {
            TranslationSource translationSource = TranslationSource.Instance;
            string[] commandLineArgs = Command.GetCommandLineArgs();
            int langIndex = commandLineArgs.ToList().IndexOf("-lang");
            if (langIndex != -1)
            {
                string culture = commandLineArgs.Length > langIndex + 1 ? commandLineArgs[langIndex + 1] : "";
                translationSource.CurrentCulture = string.IsNullOrWhiteSpace(culture) ? CultureInfo.InstalledUICulture : new CultureInfo(culture);
            }
            else
            {
                translationSource.CurrentCulture = CultureInfo.InstalledUICulture;
            }

            // GetExecutingAssembly is the assembly holding this base class, so only its Strings
            // resources are added, one ResourceManager per type in that namespace.
            Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => string.Equals(t.Namespace, "Ralsaza.Common.Setup.Strings", StringComparison.Ordinal))
                .ToList()
                .ForEach(t => translationSource.AddResourceManager(new ResourceManager(t.FullName, t.Assembly)));
        }

        public virtual void SetupDBArgument()
        {
            DIHelper.Container.GetInstance<ArgumentHelper>().HandleDatabaseArguments();
        }

        public virtual void SetupIISArguments()
        {
            DIHelper.Container.GetInstance<ArgumentHelper>().HandleIISArguments();
        }

        /// <summary>
        /// The order matters. Everything after InitializeDI resolves from the container, and
        /// default engine variables are set before SetupArguments so arguments can override them.
        /// Extraction runs before any UI or detection, and the events are hooked before detection
        /// starts.
        /// </summary>
        protected override void Run()
        {
            InitializeDI();
            InitializeLocalization();
            SetVersion();
            SetEngineDefaultValues();
            SetupArguments();
            ExecuteExtracts();
            SetupEvents();
            CheckForOldInstallation();
            InitializeApplicationData();
            // The result of Wait is not checked. A timeout shows up only as State still being
            // Unknown below.
            GetStatus().Wait(TimeSpan.FromSeconds(50));

            // No usable package state within 50 seconds ends the process with exit code -1.
            if (State == PackageState.Unknown)
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Error, "Failed Time out getting package state");
                Environment.Exit(-1);
            }

            // For Install, any recorded related bundle sends the run to uninstall/repair unless
            // AlwaysDoInstallation is set. Otherwise Absent installs and Present goes to
            // uninstall/repair. Any other detected state, and any launch action not listed, exits
            // with -1.
            switch (Command.Action)
            {
                case LaunchAction.Install:
                    OperationStatus operationStatus = DIHelper.Container.GetInstance<OperationStatus>();
                    if (operationStatus != null && operationStatus.DetectedCodes.Any())
                    {
                        if (AlwaysDoInstallation)
                        {
                            DoInstallation();
                            return;
                        }
                        DoUnInstallRepair();
                        return;
                    }
                    if (State == PackageState.Absent || AlwaysDoInstallation)
                    {
                        DoInstallation();
                        return;
                    }
                    if (State == PackageState.Present)
                    {
                        DoUnInstallRepair();
                        return;
                    }
                    Environment.Exit(-1);
                    return;
                case LaunchAction.Uninstall:
                case LaunchAction.Modify:
                case LaunchAction.Repair:
                case LaunchAction.UpdateReplace:
                    DoUnInstallRepair();
                    return;
                default:
                    Environment.Exit(-1);
                    return;
            }
        }

        /// <summary>
        /// Unsubscribes so it acts once. It only acts in silent mode: it stops the dispatcher loop
        /// that DoInstallation or DoUnInstallRepair is blocked in and quits the engine with 0.
        /// Interactive runs quit from StartWindow instead.
        /// </summary>
        private void BootstrapperOnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            ApplyComplete -= BootstrapperOnApplyComplete;
            if (DIHelper.Container.GetInstance<ArgumentHelper>().IsSilent)
            {
                DIHelper.Container.GetInstance<Dispatcher>().InvokeShutdown();
                Engine.Quit(0);
            }
        }

        /// <summary>
        /// Only in silent mode: applies the finished plan with no parent window handle, which leads
        /// on to ApplyComplete.
        /// </summary>
        private void BootstrapperOnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            PlanComplete -= BootstrapperOnPlanComplete;
            if (DIHelper.Container.GetInstance<ArgumentHelper>().IsSilent)
            {
                Engine.Apply(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Resets the flag first, so a missing or non-GUID upgrade code, an empty product code, or
        /// a registry exception all leave it false. Registry failures are only logged. The flag is
        /// read only by ShowDialogIfOldInstallationExists in the interactive install flow.
        /// </summary>
        private void CheckForOldInstallation()
        {
            Settings.OldInstallationExists = false;
            Guid upgradeCode;
            if (string.IsNullOrEmpty(Settings.OldInstallerUpgradeCode) || !Guid.TryParse(Settings.OldInstallerUpgradeCode, out upgradeCode))
            {
                return;
            }

            try
            {
                Guid? productCode = RegistryHelper.GetProductCode(upgradeCode);
                if (productCode.HasValue && productCode.Value != Guid.Empty)
                {
                    Settings.OldInstallerProductCode = productCode;
                    Settings.OldInstallationExists = true;
                }
            }
            catch (Exception)
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "Failed to when calling RegistryHelper.GetProduct()");
            }
        }

        /// <summary>
        /// Detaches the detect handlers. Removing SetPackageDetectedState again when it already
        /// unsubscribed itself is harmless. In silent mode, it starts planning with the launch
        /// action, continuing the detect → plan → apply chain.
        /// </summary>
        private void DetectCompleteFunc(object sender, DetectCompleteEventArgs e)
        {
            DetectPackageComplete -= SetPackageDetectedState;
            DetectMsiFeature -= SetFeatureDetectedState;
            DetectComplete -= DetectCompleteFunc;
            if (DIHelper.Container.GetInstance<ArgumentHelper>().IsSilent)
            {
                Engine.Plan(Command.Action);
            }
        }

        /// <summary>
        /// The window is built before the dialog so the dialog can be owned by it. Subclass pages
        /// go between the pre pages and the sub pages. In silent mode no window exists:
        /// Dispatcher.Run blocks until ApplyComplete shuts the loop down.
        /// </summary>
        private void DoInstallation()
        {
            if (!DIHelper.Container.GetInstance<ArgumentHelper>().IsSilent)
            {
                SetUpWindow();
                PrePagesInstall();
                ShowDialogIfOldInstallationExists();
                RegisterInstallPages();
                SubPagesInstall();
                StartWindow();
                return;
            }
            Dispatcher.Run();
            Engine.Quit(0);
        }

        /// <summary>
        /// PrePagesUnInstall adds nothing, so the queue holds the subclass pages followed by the
        /// progress page.
        /// </summary>
        private void DoUnInstallRepair()
        {
            if (!DIHelper.Container.GetInstance<ArgumentHelper>().IsSilent)
            {
                SetUpWindow();
                PrePagesUnInstall();
                RegisterUnInstallRepairPages();
                SubUninstall();
                StartWindow();
                return;
            }
            Dispatcher.Run();
            Engine.Quit(0);
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, the extractor is resolved only when ShouldDoExtract
        /// is set. A true RunInstall quits the engine and ends the process with 0. A false result
        /// lets Run continue normally.
        /// </summary>
        private void ExecuteExtracts()
        {
            if (DIHelper.Container.GetInstance<ArgumentHelper>().ShouldDoExtract && DIHelper.Container.GetInstance<MsiFileExtractor>().RunInstall())
            {
                DIHelper.Container.GetInstance<Engine>().Quit(0);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Subscribes before calling Detect so no package result is missed. The worker thread then
        /// polls State every 10 ms, which is how Run's 50-second wait learns that detection
        /// produced a state.
        /// </summary>
        private async Task GetStatus()
        {
            await Task.Run(() =>
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "Find Package states");
                DetectPackageComplete += SetPackageDetectedState;
                Engine.Detect();
                while (State == PackageState.Unknown)
                {
                    Thread.Sleep(10);
                }
            });
        }

        /// <summary>
        /// Also subscribed to DetectRelatedBundle, after HandleRelatedBundle, so each related
        /// bundle is logged twice.
        /// </summary>
        private void HandleExistingBundleDetected(object sender, DetectRelatedBundleEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, string.Format("HandleExistingBundleDetected Version:{0} productCode:{1} Operation:{2}", e.Version, e.ProductCode, e.Operation));
        }

        private void HandleExistingPackageDetected(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, string.Format("HandleExistingPackageDetected PackageId:{0} Version:{1} productCode:{2} Operation:{3}", e.PackageId, e.Version, e.ProductCode, e.Operation));
        }

        private void HandleRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, string.Format("HandleRelatedBundle Version:{0} productCode:{1} Operation:{2} Result:{3}", e.Version, e.ProductCode, e.Operation, e.Result));

            OperationStatus operationStatus = DIHelper.Container.GetInstance<OperationStatus>();
            Version bundleVersion = new Version(Engine.StringVariables["WixBundleVersion"]);
            Version relatedVersion = e.Version;
            Operation operation = Operation.None;

            bool isExplicitOperation = e.Operation == RelatedOperation.Install
                || e.Operation == RelatedOperation.Remove
                || e.Operation == RelatedOperation.Repair;

            if (isExplicitOperation)
            {
                if (e.Operation == RelatedOperation.Repair)
                {
                    operation = Operation.Repair;
                }
                if (e.Operation == RelatedOperation.Install)
                {
                    operation = Operation.Install;
                }
                if (e.Operation == RelatedOperation.Remove)
                {
                    operation = Operation.Remove;
                }
            }

            // Returns before anything is recorded. An uninstall run therefore never fills
            // DetectedCodes and never aborts on a downgrade.
            if (Command.Action == LaunchAction.Uninstall)
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "Detected Uninstall");
                return;
            }

            if (!isExplicitOperation)
            {
                if (bundleVersion.Major != relatedVersion.Major)
                {
                    operation = bundleVersion.Major > relatedVersion.Major ? Operation.MajorUpgrade : Operation.MajorDowngrade;
                }
                if (bundleVersion.Minor != relatedVersion.Minor && operation == Operation.None)
                {
                    operation = bundleVersion.Minor > relatedVersion.Minor ? Operation.MinorUpgrade : Operation.MinorDowngrade;
                }
                if (bundleVersion.Build != relatedVersion.Build && operation == Operation.None)
                {
                    operation = bundleVersion.Build > relatedVersion.Build ? Operation.BuildUpgrade : Operation.BuildDowngrade;
                }
                if (bundleVersion.Revision != relatedVersion.Revision && operation == Operation.None)
                {
                    operation = bundleVersion.Revision > relatedVersion.Revision ? Operation.RevisionUpgrade : Operation.RevisionDowngrade;
                }
                if (bundleVersion.Major == relatedVersion.Major && bundleVersion.Minor == relatedVersion.Minor && bundleVersion.Revision == relatedVersion.Revision && operation == Operation.None)
                {
                    operation = Operation.None;
                }
            }

            // The first entry for a product code is kept and later reports for it are ignored.
            // Run's Install branch only checks whether any entry exists.
            if (!operationStatus.DetectedCodes.ContainsKey(e.ProductCode))
            {
                operationStatus.DetectedCodes.Add(e.ProductCode, (bundleVersion, relatedVersion, operation));
            }

            bool isDowngrade = operation == Operation.MajorDowngrade
                || operation == Operation.MinorDowngrade
                || operation == Operation.BuildDowngrade
                || operation == Operation.RevisionDowngrade;

            // Silent downgrades are aborted. Interactive runs leave the result alone, and the
            // recorded entry steers Run to the uninstall/repair flow.
            if (isDowngrade && DIHelper.Container.GetInstance<ArgumentHelper>().IsSilent)
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "Sorry cannot downgrade! A newer version is already installed.");
                e.Result = Result.Abort;
            }
        }

        private void OnDetectBegin(object sender, DetectBeginEventArgs e)
        {
        }

        /// <summary>
        /// Uses the local payload when the file exists. Otherwise it asks the engine to download
        /// it.
        /// </summary>
        private void OnResolveSource(object sender, ResolveSourceEventArgs e)
        {
            if (File.Exists(e.LocalSource))
            {
                e.Result = Result.Continue;
            }
            else
            {
                e.Result = Result.Download;
            }
        }

        private void PrePagesInstall()
        {
            PageHandler.Add(new StartPageView());
            PageHandler.Add(new LicensPageView());
        }

        private void PrePagesUnInstall()
        {
        }

        /// <summary>
        /// Runs before SetupArguments, so these are defaults that command-line arguments may
        /// overwrite. The boolean is stored lowercased ("true" or "false"), and the log path has
        /// its properties expanded by TranslationSource first.
        /// </summary>
        private void SetEngineDefaultValues()
        {
            BootstrapperApplicationModel applicationModel = DIHelper.Container.GetInstance<BootstrapperApplicationModel>();
            applicationModel.SetBurnVariable("WEB_APP_POOL_NAME", Settings.SettingsDefault.IISPage_ApplicationPool);
            applicationModel.SetBurnVariable("WEB_VD", Settings.SettingsDefault.IISPage_VirtualDirectory);
            applicationModel.SetBurnVariable("WEB_PORT", Settings.SettingsDefault.IISPage_Port);
            applicationModel.SetBurnVariable("WEB_SITE", Settings.SettingsDefault.IISPage_SiteName);
            applicationModel.SetBurnVariable("DB_SERVER", Settings.SettingsDefault.DatabaseConnectionSettings_DatabaseServer);
            applicationModel.SetBurnVariable("DB_DATABASE", Settings.SettingsDefault.DatabaseConnectionSettings_DatabaseName);
            applicationModel.SetBurnVariable("ADMIN_LOGIN", Settings.SettingsDefault.Admin_Login);
            applicationModel.SetBurnVariable("ADMIN_PASSWORD", Settings.SettingsDefault.Admin_Password);
            applicationModel.SetBurnVariable("EXTLOGIN_HASH", "ABC123");
            applicationModel.SetBurnVariable("DB_USER", Settings.SettingsDefault.DatabaseConnectionSettings_Login);
            applicationModel.SetBurnVariable("DB_PASSWORD", Settings.SettingsDefault.DatabaseConnectionSettings_Password);
            applicationModel.SetBurnVariable("DB_INTEGRATEDSECURITY", Settings.SettingsDefault.DatabaseConnectionSettings_IntegratedSecurityIsChecked.ToString().ToLower());
            applicationModel.SetBurnVariable("LOG_PATH", TranslationSource.ReplaceProperties(Settings.SettingsDefault.Log_Path));
        }

        private void SetFeatureDetectedState(object sender, DetectMsiFeatureEventArgs e)
        {
        }

        /// <summary>
        /// Install plans every MSI feature as Local and Uninstall plans it as Absent. Other actions
        /// keep the engine's planned state, which is still logged.
        /// </summary>
        private void SetFeaturePlannedState(object sender, PlanMsiFeatureEventArgs e)
        {
            if (Command.Action == LaunchAction.Install)
            {
                e.State = FeatureState.Local;
            }
            if (Command.Action == LaunchAction.Uninstall)
            {
                e.State = FeatureState.Absent;
            }
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, string.Format("SetFeaturePlannedState PackageState {0}", e.State));
        }

        /// <summary>
        /// The first package that is not excluded and reports a known state sets State, and the
        /// handler then unsubscribes so later packages cannot overwrite it. For example, with
        /// "Prereq" excluded, Prereq Present followed by Main Absent gives Absent.
        /// </summary>
        private void SetPackageDetectedState(object sender, DetectPackageCompleteEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, string.Format("Package {0} state {1}", e.PackageId, e.State));
            if (ExcludedPackages.Any(p => p == e.PackageId) || e.State == PackageState.Unknown)
            {
                return;
            }

            State = e.State;
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, string.Format("SetPackageDetectedState PackageState {0}", State));
            DetectPackageComplete -= SetPackageDetectedState;
        }

        /// <summary>
        /// DetectPackageComplete is attached separately in GetStatus, just before Detect.
        /// </summary>
        private void SetupEvents()
        {
            DetectRelatedBundle += HandleRelatedBundle;
            DetectMsiFeature += SetFeatureDetectedState;
            DetectBegin += OnDetectBegin;
            DetectComplete += DetectCompleteFunc;
            PlanMsiFeature += SetFeaturePlannedState;
            PlanComplete += BootstrapperOnPlanComplete;
            ApplyComplete += BootstrapperOnApplyComplete;
            DetectRelatedBundle += HandleExistingBundleDetected;
            ResolveSource += OnResolveSource;
        }

        private void SetUpWindow()
        {
            // The container's model: InstallViewModel writes the apply status to its FinalResult.
            model = DIHelper.Container.GetInstance<BootstrapperApplicationModel>();
            // The view gets the same singleton view model that the progress page receives later.
            view = new InstallView(DIHelper.Container.GetInstance<InstallViewModel>());
        }

        /// <summary>
        /// Takes the text before '+' and cuts it at the first '-'. For example, "2.0.1-beta+abc"
        /// yields ApplicationVersion "2.0.1", and "2.0.1+abc" yields "2.0.1".
        /// </summary>
        private void SetVersion()
        {
            Settings.FullProductVersion = "1.3.0+gb05edbe-aptussw";
            string[] versionParts = Settings.FullProductVersion.Split('+');
            if (versionParts[0].Contains('-'))
            {
                Settings.ApplicationVersion = versionParts[0].Substring(0, versionParts[0].IndexOf('-'));
                return;
            }
            Settings.ApplicationVersion = versionParts[0];
        }

        /// <summary>
        /// Runs only in the interactive install flow. ShowDialog blocks in its own modal loop,
        /// before the main dispatcher loop starts, until the user closes the dialog.
        /// </summary>
        private void ShowDialogIfOldInstallationExists()
        {
            TranslationSource translationSource = TranslationSource.Instance;
            if (Settings.OldInstallationExists)
            {
                new OkModalWindow(
                    translationSource["Ralsaza.Common.Setup.Strings.Install.OlderVersionAlreadyInstalledTitle"],
                    translationSource["Ralsaza.Common.Setup.Strings.Install.OlderVersionAlreadyInstalledBody"],
                    MessageImage.Warning)
                {
                    Owner = view,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                }.ShowDialog();
            }
        }

        private void StartWindow()
        {
            // The window handle is passed to the model before the dispatcher loop starts.
            // Engine.Quit runs only after the UI shuts the dispatcher down, using the apply status
            // InstallViewModel stored on the model.
            model.SetWindowHandle(view);
            view.Show();
            // The first queued page is shown only after the window is visible.
            DIHelper.Container.GetInstance<InstallViewModel>().PageContent = PageHandler.Current();
            Dispatcher.Run();
            Engine.Quit(model.FinalResult);
        }

        /// <summary>
        /// The progress page is queued last, after the confirm and ready pages, and shares the
        /// singleton view model with the window.
        /// </summary>
        private void SubPagesInstall()
        {
            PageHandler.Add(new ConfirmParametersView());
            PageHandler.Add(new ReadyToInstallView());
            PageHandler.Add(new InstallProgressView(DIHelper.Container.GetInstance<InstallViewModel>()));
        }

        private void SubUninstall()
        {
            PageHandler.Add(new InstallProgressView(DIHelper.Container.GetInstance<InstallViewModel>()));
        }
    }
}
