/*
 * Page shown while the install runs. Its view model is built from the bootstrapper model of the
 * InstallViewModel passed in, so it works on the same engine wrapper that planned the install.
 */
namespace Ralsaza.Common.Setup.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Controller;
    using ViewModels;

    public partial class InstallProgressView : UserControl, IPage
    {
        public InstallProgressView(InstallViewModel installViewModel)
        {
            this.InitializeComponent();
            // The view model needs that BootstrapperApplicationModel, so it is made here instead
            // of in a property initializer like the other pages.
            this.ViewModel = new InstallProgressViewModel(installViewModel.BootstrapperApplicationModel);
            this.DataContext = this.ViewModel;
            // A running install can't go back, and this is the last page.
            this.InstallPageController.PreviousButton.Visibility = Visibility.Hidden;
            this.InstallPageController.NextButton.Visibility = Visibility.Hidden;
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; }
    }
}
