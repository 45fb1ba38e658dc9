/*
 * Shows the IIS step, where the user chooses between an existing and a new application pool and
 * can browse for a directory. The view model comes from a property initializer, so it exists
 * before the constructor binds it. Next stays disabled until a pool option is clicked;
 * applicationPool_Click then fills in a default pool and focuses the new-pool name box.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ralsaza.Common.Setup.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Controller;
    using ViewModels;

    public partial class IISPageView : UserControl, IPage
    {
        public IISPageView()
        {
            InitializeComponent();
            this.DataContext = this.ViewModel;
            this.InstallPageController.NextButton.IsEnabled = false;

            // SelectedIndex -1 means the pool list has no selection, so the new-pool option is
            // preselected; any selection preselects the existing-pool option instead.
            if (this.cboxPools.SelectedIndex == -1)
            {
                this.cbxNewAppPool.IsChecked = true;
            }
            else
            {
                this.cbxExistingAppPool.IsChecked = true;
            }


        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new IISPageViewModel();

        private void applicationPool_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }

            this.InstallPageController.NextButton.IsEnabled = true;
            // When no pool has been chosen yet, the first entry of ApplicationPools becomes the
            // selection.
            if (string.IsNullOrEmpty(((IISPageViewModel)this.ViewModel).SelectedApplicationPool))
            {
                ((IISPageViewModel)this.ViewModel).SelectedApplicationPool = ((IISPageViewModel)this.ViewModel).ApplicationPools[0];
            }

            if (this.cbxNewAppPool.IsChecked.Value)
            {
                this.textBoxNewAppPool.Focus();
                // Selecting the whole text lets the user overwrite the new pool name by typing
                // straight away.
                this.textBoxNewAppPool.SelectAll();
            }
        }

        [SuppressMessage("Critical Code Smell", "S2696:Instance members should not write to \"static\" fields", Justification = "<Pending>")]
        private void btnChange_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();

            // The dialog is seeded only with a folder that exists, and DirectoryPath is written
            // back only when the user presses OK.
            if (System.IO.Directory.Exists(((IISPageViewModel)this.ViewModel).DirectoryPath))
            {
                dlg.SelectedPath = ((IISPageViewModel)this.ViewModel).DirectoryPath;
            }

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ((IISPageViewModel)this.ViewModel).DirectoryPath = dlg.SelectedPath;
            }
        }
    }
}
