/*
 * Shows the last page before installing and starts the install. The constructor turns the
 * controller's Next button into an Install button with the install action, shows an administrator
 * indicator when the process is not elevated, and routes the button's click to NextButton_Click.
 * That handler switches the container's InstallViewModel to the InstallProgressView page and asks
 * the controller to run the install. On ApplyCompleteHandler it replaces the page with a
 * FinishView for error, cancel or success.
 */
using System;

namespace Ralsaza.Common.Setup.Views
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using Controller;
    using Helpers;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using ViewModels;

    public partial class ReadyToInstallView : UserControl, IPage
    {
        public ReadyToInstallView()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel;
            this.InstallPageController.InstallStep = LaunchAction.Install;
            this.InstallPageController.NextButton.Name = WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.ReadyToInstall.Install"];
            this.InstallPageController.NextButton.Visibility = Visibility.Visible;
            this.InstallPageController.NextButton.ManualHandleButtonEvent = true;
            // ShowAdministrator is collapsed when IsAdmin reports true and visible otherwise.
            this.InstallPageController.NextButton.ShowAdministrator = CustomBootstrapperApplication.IsAdmin() ? Visibility.Collapsed : Visibility.Visible;
            this.InstallPageController.NextButton.Button_Click += this.NextButton_Click;
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new ReadyToInstallViewModel();

        public void SetMessage(string message)
        {
            this.TextMessage.Text = message;
        }

        private void NextButton_Click(object sender, Models.ClickEventEventArgs e)
        {
            var vm = DIHelper.Container.GetInstance<ViewModels.InstallViewModel>();
            var page = PageHandler.GetPageByType<InstallProgressView>();
            // Setting PageContent on the container's InstallViewModel switches to the progress
            // page before the install action is started.
            vm.PageContent = page;
            this.InstallPageController.Action(page, LaunchAction.Install);

            vm.ApplyCompleteHandler += (so, eo) =>
            {
                // The completion work updates controls, so it is queued on this control's
                // dispatcher rather than run on the thread that raised the event.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var localization = WpfLocalization.TranslationSource.Instance;
                    // Abort is hidden whatever the outcome, because by this point the install is
                    // over.
                    this.InstallPageController.AbortButton.Visibility = Visibility.Hidden;

                    // An error takes priority over a cancel: when HasError is set, the error page
                    // with vm.ErrorMessage is shown whatever the State. Otherwise Cancelled picks
                    // the cancelled text and any other state the finished text.
                    if (vm.HasError)
                    {
                        vm.PageContent = new FinishView(localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.InstallationErrorTitle"], localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.InstallationErrorDescription"], localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.InstallationErrorMessage"], vm.ErrorMessage);
                    }
                    else
                    {
                        if (vm.State != InstallViewModel.InstallState.Cancelled)
                        {
                            vm.PageContent = new FinishView(localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.InstallFinish"], localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.Installation"], localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.HaveReady"], "");
                        }
                        else
                        {
                            vm.PageContent = new FinishView(localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.InstallFinish"], localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.InstallationCanceled"], localization["Ralsaza.Common.Setup.Strings.ReadyToInstall.HaveBeenCanceled"], "");
                        }
                    }
                }));
            };
        }
    }
}
