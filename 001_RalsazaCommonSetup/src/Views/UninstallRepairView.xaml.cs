/*
 * Page for an installed product where the user picks uninstall or repair. The page handles Next
 * itself: it puts the progress page into the InstallViewModel's content and then starts the chosen
 * action through the page controller.
 */
namespace Ralsaza.Common.Setup.Views
{
    using System.Windows.Controls;
    using Controller;
    using Helpers;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using ViewModels;

    public partial class UninstallRepairView : UserControl, IPage
    {
        public UninstallRepairView()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel;
            // Next runs the chosen action, like the Install step of ReadyToInstallView.
            this.InstallPageController.NextButton.ManualHandleButtonEvent = true;
            this.InstallPageController.NextButton.Button_Click += this.NextButton_Click;
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new UninstallRepairViewModel();

        private void NextButton_Click(object sender, Models.ClickEventEventArgs e)
        {
            // The progress page is shown as the shell's content before the action starts.
            var page = PageHandler.GetPageByType<InstallProgressView>();
            DIHelper.Container.GetInstance<InstallViewModel>().PageContent = page;
            // Only a checked Uninstall box gives LaunchAction.Uninstall; unchecked or unset gives
            // Repair.
            this.InstallPageController.Action(page, this.Uninstall.IsChecked == true ? LaunchAction.Uninstall : LaunchAction.Repair);
        }
    }
}
