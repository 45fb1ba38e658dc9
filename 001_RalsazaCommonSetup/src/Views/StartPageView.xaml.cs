/*
 * Shows the first page of the installer and stops the install when a downgrade was detected. On
 * the first Loaded event only, it looks through OperationStatus.DetectedCodes for any major,
 * minor, build or revision downgrade. If one is found, it shows a warning dialog and then closes
 * the host window; otherwise Next simply moves PageHandler on.
 */
namespace Ralsaza.Common.Setup.Views
{
    using System.Linq;
    using System.Windows;
    using Controller;
    using Helpers;
    using ViewModels;
    using Views.ModalViews;

    public partial class StartPageView : System.Windows.Controls.UserControl, IPage
    {
        public StartPageView()
        {
            this.InitializeComponent();
            this.Loaded += this.loadedOnce;
            // The first page has nothing to go back to, so Previous is hidden.
            this.InstallPageController.PreviousButton.Visibility = Visibility.Hidden;
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new StartPageViewModel();

        /// <summary>
        /// Checks if the product has major or minor downgrades
        /// .. because then I will not proceed and show a warning about it and exit
        /// </summary>
        private void CheckIfMajorOrMinorDowngrades()
        {
            if (DIHelper.Container.GetInstance<OperationStatus>().DetectedCodes.Any(o => o.Value.Item3 == Enumerations.Operation.MajorDowngrade || o.Value.Item3 == Enumerations.Operation.MinorDowngrade || o.Value.Item3 == Enumerations.Operation.BuildDowngrade || o.Value.Item3 == Enumerations.Operation.RevisionDowngrade))
            {
                var localization = WpfLocalization.TranslationSource.Instance;
                var okModal = new OkModalWindow(localization["Ralsaza.Common.Setup.Strings.ErrorMessages.CanNotDowngradeTitle"], localization["Ralsaza.Common.Setup.Strings.ErrorMessages.CanNotDowngradeMessage"], MessageImage.Warning);
                Window win = Window.GetWindow(this);
                okModal.Owner = win;
                okModal.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // ShowDialog blocks until the warning is dismissed, and only then is the window
                // closed.
                okModal.ShowDialog();
                win.Close();
            }
        }

        private void loadedOnce(object sender, RoutedEventArgs e)
        {
            this.CheckIfMajorOrMinorDowngrades();
            // Unsubscribing keeps the check from running again when the control is loaded anew.
            this.Loaded -= this.loadedOnce;
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            PageHandler.Next();
        }
    }
}
