namespace Ralsaza.Common.Setup.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Controller;
    using ViewModels;

    public partial class FinishView : UserControl, IPage
    {
        /// <summary>
        /// Title and description become the step heading; the message and the error detail (empty
        /// unless the install failed) are shown on the page.
        /// </summary>
        public FinishView(string title, string description, string message, string errorDetail)
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel;
            this.InstallPageController.StepTitle = title;
            this.InstallPageController.StepDescription = description;
            this.TextMessage.Text = message;
            this.TextErrorDetail.Text = errorDetail;
            // Setup is over: nothing to go back to, go on to or abort.
            this.InstallPageController.PreviousButton.Visibility = Visibility.Hidden;
            this.InstallPageController.NextButton.Visibility = Visibility.Hidden;
            this.InstallPageController.AbortButton.Visibility = Visibility.Hidden;
        }

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new FinishViewModel();
    }
}
