/*
 * Drives one page of a WiX Burn bootstrapper wizard: it holds the page's four buttons and its
 * title and description text, and starts plan-and-apply runs on the shared bootstrapper model. The
 * constructor reads the calling method's type from the stack trace, so a page that creates it
 * supplies the namespace and name that later form localization keys for the title and description.
 * A click either goes to ButtonClick, which navigates through PageHandler or asks to cancel, or,
 * when manual handling is set on the controller or the button, is forwarded through the
 * Button_Click event. Action and ActionUpdate attach package-filtering handlers before planning
 * when PackageIds has entries, and the matching ApplyComplete handlers detach both again.
 */
namespace Ralsaza.Common.Setup.Controller
{
    using Helpers;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Models;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using ViewModels;
    using Views;
    using Views.ModalViews;
    using Wix;

    public class InstallPageController : PropertyChangedHelper
    {
        /// <summary>
        /// Abort, Next and Previous start visible and Print starts hidden; each caption is looked
        /// up from the translation source when the controller is created.
        /// </summary>
        private ControlerButtonSettingsModel _abortButton = new ControlerButtonSettingsModel(ButtonType.AbortButton, false, ActionType.None)
        {
            Name = WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.Install.Cancel"],
            Visibility = Visibility.Visible
        };

        private int _id;
        /// <summary>
        /// Stored by Action so that IpPlanPackageBegin can pick the requested state for each
        /// package later, while planning runs.
        /// </summary>
        private LaunchAction _launchAction;
        private ControlerButtonSettingsModel _nextButton = new ControlerButtonSettingsModel(ButtonType.NextButton, false, ActionType.None)
        {
            Name = WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.Install.Next"],
            Visibility = Visibility.Visible
        };

        private PageData _pageData = new PageData();
        private ControlerButtonSettingsModel _previousButton = new ControlerButtonSettingsModel(ButtonType.PreviousButton, false, ActionType.None)
        {
            Name = WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.Install.Previous"],
            Visibility = Visibility.Visible
        };

        private ControlerButtonSettingsModel _printButton = new ControlerButtonSettingsModel(ButtonType.PrintButton, false, ActionType.None)
        {
            Name = WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.Install.Print"],
            Visibility = Visibility.Hidden
        };

        private string _stepDescription;
        private LaunchAction _installStep;
        private string _stepTitle;

        private int _stepTitleSize = 14;
        private string _typeName = "";
        private string _typeNameSpace = "";

        /// <summary>
        /// Shared by every controller; it is set only when a Next or Previous click is handled by
        /// ButtonClick, never when the click is forwarded through Button_Click.
        /// </summary>
        public static Direction LastDirection { get; set; } = Direction.None;
        public InstallPageController(bool manualHandleButtonEvent = false)
        {
            // Frame 1 is the method that called this constructor. For a caller in type WelcomeView
            // in namespace Foo.Setup.Views this gives _typeNameSpace Foo.Setup and _typeName
            // Welcome; Replace removes every occurrence of the text, not just a trailing one.
            var frame = new StackTrace().GetFrame(1);
            var methodInfo = frame.GetMethod();
            var typeName = methodInfo.ReflectedType.Name;

            this._typeNameSpace = methodInfo.ReflectedType.Namespace.Replace(".Views", "");
            this._typeName = typeName.Replace("View", "");

            this.IsManualHandleButtonEvent = manualHandleButtonEvent;

            this.StepTitleSize = Settings.SettingsDefault.StepTitleSize;

            // Each button gets the same routing: unless the controller or the clicked button asks
            // for manual handling, ButtonClick runs the default behaviour; otherwise the click is
            // raised again as this controller's Button_Click so that the page can handle it.
            this.AbortButton.Button_Click += (s, e) =>
            {
                if (!IsManualHandleButtonEvent && !((ControlerButtonSettingsModel)s).ManualHandleButtonEvent) { ButtonClick(s, e); }
                else { Button_Click?.Invoke(this, new ClickEventEventArgs((ControlerButtonSettingsModel)s, e)); }
            };
            this.NextButton.Button_Click += (s, e) =>
            {
                // LastDirection is assigned after PageHandler.Next has returned, so code that runs
                // during that navigation still sees the previous direction.
                if (!IsManualHandleButtonEvent && !((ControlerButtonSettingsModel)s).ManualHandleButtonEvent) { ButtonClick(s, e); LastDirection = Direction.Next; }
                else { Button_Click?.Invoke(this, new ClickEventEventArgs((ControlerButtonSettingsModel)s, e)); }
            };
            this.PreviousButton.Button_Click += (s, e) =>
            {
                if (!IsManualHandleButtonEvent && !((ControlerButtonSettingsModel)s).ManualHandleButtonEvent) { ButtonClick(s, e); LastDirection = Direction.Previous; }
                else { Button_Click?.Invoke(this, new ClickEventEventArgs((ControlerButtonSettingsModel)s, e)); }
            };
            this.PrintButton.Button_Click += (s, e) =>
            {
                if (!IsManualHandleButtonEvent && !((ControlerButtonSettingsModel)s).ManualHandleButtonEvent) { ButtonClick(s, e); }
                else { Button_Click?.Invoke(this, new ClickEventEventArgs((ControlerButtonSettingsModel)s, e)); }
            };
        }

        /// <summary>
        /// Raised in place of the default handling; the sender is this controller and the arguments
        /// carry the clicked button's settings model.
        /// </summary>
        public event EventHandler<ClickEventEventArgs> Button_Click;

        public ControlerButtonSettingsModel AbortButton
        {
            get => this._abortButton;
            set
            {
                this._abortButton = value;
                this.PropertyIsChanged();
            }
        }

        public int Id
        {
            get => this._id;
            set
            {
                this._id = value;
                this.PropertyIsChanged();
            }
        }

        public LaunchAction InstallStep
        {
            get => this._installStep;
            set
            {
                this._installStep = value;
                this.PropertyIsChanged();
            }
        }

        /// <summary>
        /// Fixed at construction; when true, every button click is forwarded through Button_Click
        /// whatever the button's own setting is.
        /// </summary>
        public bool IsManualHandleButtonEvent { get; }

        public ControlerButtonSettingsModel NextButton
        {
            get => this._nextButton;
            set
            {
                this._nextButton = value;
                this.PropertyIsChanged();
            }
        }

        /// <summary>
        /// When null or empty, Action plans without any package filter and ActionUpdate starts
        /// nothing; otherwise only the listed package ids are planned for a change.
        /// </summary>
        public System.Collections.Generic.List<string> PackageIds { get; set; }

        public PageData PageData
        {
            get => this._pageData;
            set
            {
                this._pageData = value;
                this.PropertyIsChanged();
            }
        }

        public ControlerButtonSettingsModel PreviousButton
        {
            get => this._previousButton;
            set
            {
                this._previousButton = value;
                this.PropertyIsChanged();
            }
        }

        public ControlerButtonSettingsModel PrintButton
        {
            get => this._printButton;
            set
            {
                this._printButton = value;
                this.PropertyIsChanged();
            }
        }

        public string StepDescription
        {
            get
            {
                if (this._stepDescription != null) return this._stepDescription;

                // A value that was set explicitly takes precedence. Otherwise the key is built
                // from the caller-derived names, for example
                // Foo.Setup.Strings.Welcome.StepDescription, and a lookup result ending in
                // .StepDescription gives an empty string instead.
                var translationKey = $"{this._typeNameSpace}.Strings.{this._typeName}.StepDescription";
                var translation = WpfLocalization.TranslationSource.Instance[translationKey];
                return translation.EndsWith(".StepDescription") ? "" : translation;
            }
            set
            {
                this._stepDescription = value;
                this.PropertyIsChanged();
            }
        }

        public string StepTitle
        {
            get
            {
                if (this._stepTitle != null)
                {
                    // Reading the title also recomputes StepTitleSize, which raises that
                    // property's change notification from inside this getter.
                    this.CalculateStringFontLength(this._stepTitle);
                    return this._stepTitle;
                }

                var translationKey = $"{this._typeNameSpace}.Strings.{this._typeName}.StepTitle";
                var translation = WpfLocalization.TranslationSource.Instance[translationKey];
                // The looked-up text is measured before the .StepTitle check, so a measurement
                // still happens when an empty title is returned.
                this.CalculateStringFontLength(translation);
                return translation.EndsWith(".StepTitle") ? "" : translation;
            }
            set
            {
                this._stepTitle = value;
                this.PropertyIsChanged();
            }
        }

        public int StepTitleSize
        {
            get => this._stepTitleSize;
            // Changed only by the constructor, which applies the configured default, and by
            // CalculateStringFontLength, which sets 12 or 14.
            private set
            {
                this._stepTitleSize = value;
                this.PropertyIsChanged();
            }
        }

        /// <summary>
        /// The launch action is stored first, then window binding, optional filter handlers,
        /// planning and applying follow in that order; the handlers are attached before PlanAction
        /// so they are in place when planning raises PlanPackageBegin.
        /// </summary>
        public void Action(UserControl page, LaunchAction launchAction)
        {
            this._launchAction = launchAction;

            var vm = DIHelper.Container.GetInstance<InstallViewModel>().BootstrapperApplicationModel;

            if (launchAction == LaunchAction.Install)
            {
                // For Install only, each name and value pair from PageHandler becomes a Burn
                // variable before planning; Repair and Uninstall skip this step.
                PageHandler.GetWixProperties(false).ToList().ForEach(w =>
                {
                    vm.SetBurnVariable(w.Name, w.Value);
                });
            }

            vm.SetWindowHandle(Window.GetWindow(page));
            if (this.PackageIds != null && this.PackageIds.Count > 0)
            {
                vm.BootstrapperApplication.PlanPackageBegin += this.IpPlanPackageBegin;
                vm.BootstrapperApplication.ApplyComplete += this.IpApplyComplete;
            }
            vm.PlanAction(launchAction);
            vm.ApplyAction();
        }

        /// <summary>
        /// Always plans LaunchAction.Install, with UpdatePlanPackageBegin requesting Present for
        /// listed packages; with no PackageIds it only sets the window handle and does not plan or
        /// apply anything.
        /// </summary>
        public void ActionUpdate(UserControl page)
        {
            var vm = DIHelper.Container.GetInstance<InstallViewModel>().BootstrapperApplicationModel;
            vm.SetWindowHandle(Window.GetWindow(page));
            if (this.PackageIds != null && this.PackageIds.Count > 0)
            {
                vm.BootstrapperApplication.PlanPackageBegin += this.UpdatePlanPackageBegin;
                vm.BootstrapperApplication.ApplyComplete += this.updateApplyComplete;

                vm.PlanAction(LaunchAction.Install);
                vm.ApplyAction();
            }
        }

        /// <summary>
        /// Abort shows a yes/no dialog owned by the clicking control's window and closes that
        /// window only on yes; Previous and Next hand off to PageHandler; Print does nothing here.
        /// </summary>
        private void ButtonClick(object s, ClickEventEventArgs e)
        {
            switch (e.Sender.ButtonType)
            {
                case ButtonType.AbortButton:
                    var dialog = new YesNoModalWindow(WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.Install.Cancel"], WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.Install.DoYouLikeToCancelTheInstall"], MessageImage.Question)
                    { Owner = Window.GetWindow(e.Control), };
                    dialog.ShowDialog();
                    if (dialog.isYes) Window.GetWindow(e.Control).Close();
                    break;

                case ButtonType.PreviousButton:
                    PageHandler.Previous();
                    break;

                case ButtonType.NextButton:
                    PageHandler.Next();
                    break;

                case ButtonType.PrintButton:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Measures the text in Segoe UI at size 14 with one pixel per DIP, and a width above 344
        /// lowers the title size to 12. For example, a measured width of 350 gives 12 and a width
        /// of 300 gives 14.
        /// </summary>
        private void CalculateStringFontLength(string value)
        {
            var formattedText = new FormattedText(
                            value,
                            CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight,
                            new Typeface("Segoe UI"),
                            14,
                            Brushes.Black,
                            new NumberSubstitution(),
                            1);

            var size = new Size(formattedText.Width, formattedText.Height).Width;
            this.StepTitleSize = size > 344 ? 12 : 14;
        }

        /// <summary>
        /// Detaches both handlers once apply has finished; without this, every further Action call
        /// would add another subscription, and the filter from this run would keep acting on later
        /// plans.
        /// </summary>
        private void IpApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            var vm = DIHelper.Container.GetInstance<InstallViewModel>().BootstrapperApplicationModel;
            vm.BootstrapperApplication.PlanPackageBegin -= this.IpPlanPackageBegin;
            vm.BootstrapperApplication.ApplyComplete -= this.IpApplyComplete;
        }

        private void IpPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "!!PlanPackageBegin " + e.PackageId);
            // A listed package keeps the state Burn planned for Install, is forced to Repair for a
            // repair run and to Absent for an uninstall run.
            if (this.PackageIds.Any(p => p == e.PackageId))    //if we find any packages which define UpgradeCode
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "!!PlanPackageBegin Do " + e.PackageId);
                if (this._launchAction == LaunchAction.Repair)
                {
                    e.State = RequestState.Repair;
                }

                if (this._launchAction == LaunchAction.Uninstall)  //uninstall if action is uninstall
                {
                    e.State = RequestState.Absent;
                }
            }
            else
            {
                // An unlisted package is requested None, so this run performs no action on it.
                e.State = RequestState.None;
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "!!PlanPackageBegin Ignore " + e.PackageId);
            }
        }

        /// <summary>
        /// Performs the same detach as IpApplyComplete, for the pair of handlers that ActionUpdate
        /// attached.
        /// </summary>
        private void updateApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            var vm = DIHelper.Container.GetInstance<InstallViewModel>().BootstrapperApplicationModel;
            vm.BootstrapperApplication.PlanPackageBegin -= this.UpdatePlanPackageBegin;
            vm.BootstrapperApplication.ApplyComplete -= this.updateApplyComplete;
        }

        private void UpdatePlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "!!UpdatePlanPackageBegin " + e.PackageId);
            // A listed package is requested Present and every other package None, so an update run
            // acts only on the packages in PackageIds.
            if (this.PackageIds.Any(p => p == e.PackageId))    //if we find any packages which define UpgradeCode
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "!!UpdatePlanPackageBegin Do " + e.PackageId);
                e.State = RequestState.Present;
            }
            else
            {
                e.State = RequestState.None;
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "!!UpdatePlanPackageBegin Ignore " + e.PackageId);
            }
        }
    }
}
