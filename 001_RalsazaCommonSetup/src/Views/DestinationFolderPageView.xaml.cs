/*
 * Shows the install-destination step. The constructor builds a DestinationFolderPageViewModel from
 * the install parameter name, package name and default path, binds it as DataContext and sets the
 * step title. The change button lets the user pick a folder, which is written back to the view
 * model's DirectoryPath.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ralsaza.Common.Setup.Views
{
    using System.Windows.Controls;
    using Controller;
    using ViewModels;

    public partial class DestinationFolderPageView : UserControl, IPage
    {
        public DestinationFolderPageView(string installParamName, string packageName, string defaultDirectoryPath)
        {
            InitializeComponent();
            this.ViewModel = new DestinationFolderPageViewModel(installParamName, packageName, defaultDirectoryPath);
            this.DataContext = this.ViewModel;
            // The translated title has its "@packageName" placeholder replaced with the package
            // name passed in.
            this.InstallPageController.StepTitle = WpfLocalization.TranslationSource.Instance["Ralsaza.Common.Setup.Strings.DestinationFolderPage.StepTitle"].Replace("@packageName", packageName);
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; }

        [SuppressMessage("Critical Code Smell", "S2696:Instance members should not write to \"static\" fields", Justification = "<Pending>")]
        private void btnChange_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();

            // The dialog starts at the current path only if that folder exists; otherwise it opens
            // at its own default.
            if (System.IO.Directory.Exists(((DestinationFolderPageViewModel)this.ViewModel).DirectoryPath))
            {
                dlg.SelectedPath = ((DestinationFolderPageViewModel)this.ViewModel).DirectoryPath;
            }

            // Cancelling the dialog leaves DirectoryPath unchanged.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ((DestinationFolderPageViewModel)this.ViewModel).DirectoryPath = dlg.SelectedPath;
            }
        }
    }
}
