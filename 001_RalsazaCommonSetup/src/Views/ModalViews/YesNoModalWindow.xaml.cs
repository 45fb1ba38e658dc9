/*
 * Shows a modal Yes/No dialog with a message and an optional icon loaded from the assembly's
 * Resources folder. handleExitMessage builds the texts from translation keys, blocks on the dialog
 * and ends the process with code -1 when Yes was chosen. isYes becomes true only through the Yes
 * button; the No and close buttons set it false. Window_Loaded reads the image type that the
 * constructor stored and either hides the image or loads the matching icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WpfLocalization;

namespace Ralsaza.Common.Setup.Views.ModalViews
{
    /// <summary>
    /// Can only have two choises, Yes or No
    /// </summary>
    public partial class YesNoModalWindow : Window
    {
        /// <summary>
        /// Defaults to false, so closing the dialog in any way other than the Yes button counts as
        /// No.
        /// </summary>
        public bool isYes
        {
            get;
            private set;
        }

        private MessageImage _messageImage;

        /// <summary>
        /// Initialize message window by title message and image type
        /// </summary>
        /// <param name="title">Title of window</param>
        /// <param name="message">Message of window</param>
        /// <param name="messageImage">Type of image</param>
        public YesNoModalWindow(string title, string message, MessageImage messageImage = MessageImage.Question)
        {
            InitializeComponent();
            _messageImage = messageImage;
            txtMessage.Text = message;

            // Set title of window
            Title = title;
        }

        /// <summary>
        /// Initialize this class and closing program if yes
        /// </summary>
        /// <param name="titleKey"></param>
        /// <param name="messageKey"></param>
        /// <param name="languageInstans"></param>
        /// <param name="messageImage"></param>
        public static void handleExitMessage(string titleKey, string messageKey,
            String languageInstans = "YesNoModalWindow", MessageImage messageImage = MessageImage.Error)
        {
            var stringProvider = TranslationSource.Instance;

            // Both texts are looked up as "Ralsaza.Common.Setup.Strings.{languageInstans}.{key}",
            // so titleKey "Title" with the default gives
            // "Ralsaza.Common.Setup.Strings.YesNoModalWindow.Title".
            YesNoModalWindow yesNoModalWindow = new YesNoModalWindow(stringProvider["Ralsaza.Common.Setup.Strings." + languageInstans + "." + titleKey],
                              stringProvider["Ralsaza.Common.Setup.Strings." + languageInstans + "." + messageKey],
                              messageImage)
            {
                ShowInTaskbar = true,
                ShowActivated = true,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
            };

            // ShowDialog blocks until the window closes, so isYes is final when it is read below.
            yesNoModalWindow.ShowDialog();

            // Close program if yes
            if (yesNoModalWindow.isYes)
            {
                // Terminates the whole process; after No the method simply returns to its caller.
                Environment.Exit(-1);
            }
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            isYes = false;
            Close();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            isYes = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_messageImage == MessageImage.None)
            {
                // Hidden rather than Collapsed, so the image keeps its space in the layout.
                imgType.Visibility = Visibility.Hidden;
                return;
            }

            // Create source
            BitmapImage myBitmapImage = new BitmapImage();
            myBitmapImage.BeginInit();
            // The enum value's name becomes the file name, so MessageImage.Error loads
            // Resources/Error.ico.
            myBitmapImage.UriSource = new Uri(String.Format("pack://application:,,,/Ralsaza.Common.Setup;component/Resources/{0}.ico", _messageImage));
            myBitmapImage.EndInit();

            // Set image and icon
            if (myBitmapImage != null)
            {
                imgType.Source = myBitmapImage;
                // The same image also serves as the window's own icon.
                Icon = myBitmapImage;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            isYes = false;
            Close();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
