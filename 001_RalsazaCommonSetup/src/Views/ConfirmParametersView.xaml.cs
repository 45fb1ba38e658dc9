namespace Ralsaza.Common.Setup.Views
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Controller;
    using ViewModels;

    public partial class ConfirmParametersView : UserControl, IPage
    {
        public ConfirmParametersView()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel;
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new ConfirmParametersViewModel();

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded runs each time the page is shown, so the list holds what the earlier pages
            // hold now.
            ((ConfirmParametersViewModel)this.ViewModel).Parameters = PageHandler.GetWixProperties().ToList();
        }
    }
}
