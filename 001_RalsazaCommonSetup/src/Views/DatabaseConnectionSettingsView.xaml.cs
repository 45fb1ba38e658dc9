/*
 * Page where the database connection is tested before the wizard can move on. The test button
 * awaits the view model's server check, keeps whether it succeeded, and shows the login result or
 * the error message. It then calls the skip checkbox's handler, which enables Next when the last
 * test passed or the test is skipped.
 */
namespace Ralsaza.Common.Setup.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Controller;
    using Strings;
    using ViewModels;

    public partial class DatabaseConnectionSettingsView : UserControl, IPage
    {
        /// <summary>
        /// Result of the last connection test: false until one succeeds, and a later failed test
        /// sets it back to false.
        /// </summary>
        private bool _isConnected;

        public DatabaseConnectionSettingsView()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel;
            // Next stays disabled until the connection test succeeds or the test is skipped.
            this.InstallPageController.NextButton.IsEnabled = false;
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new DatabaseConnectionSettingsViewModel();

        private async void btnTestConnection_Click(object sender, RoutedEventArgs e)
        {
            var vm = (DatabaseConnectionSettingsViewModel)this.ViewModel;
            ServerConnectResult result = await vm.IsServerConnected();
            this._isConnected = result.IsOk;
            this.TextLoginResult.Text = result.IsOk
                ? string.Format(DatabaseConnectionSettings.LoginOk, vm.DatabaseServer)
                : string.Format(DatabaseConnectionSettings.LoginFailed, result.Exception.Message);
            // The checkbox handler is reused so Next follows the new test result without the
            // checkbox changing.
            this.SkipTest_Checked(sender, e);
        }

        private void SkipTest_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is bool?, so "== true" treats an unset (null) box as not skipped.
            this.InstallPageController.NextButton.IsEnabled = this._isConnected || this.SkipTest.IsChecked == true;
        }
    }
}
