using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WpfLocalization;

namespace Ralsaza.Common.Setup.Views.ModalViews
{
    /// <summary>
    /// Interaction logic for OkModalWindow.xaml
    /// </summary>
    public partial class OkModalWindow : Window
    {
        /// <summary>
        /// Both the OK button and the title-bar X set this to true. Only a close that goes through
        /// neither handler, such as Alt+F4, leaves it false.
        /// </summary>
        public bool isYes { get; private set; }
        private MessageImage _messageImage;

        public OkModalWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize message window by title message and image type
        /// </summary>
        /// <param name="title">Title of window</param>
        /// <param name="message">Message of window</param>
        /// <param name="messageImage">Type of image</param>
        public OkModalWindow(string title, string message, MessageImage messageImage = MessageImage.Question)
        {
            InitializeComponent();
            _messageImage = messageImage;
            txtMessage.Text = message;
            TitleText.Text = title;
        }

        /// <summary>
        /// Initialize this class and closing program after viewing
        /// </summary>
        /// <param name="titleKey"></param>
        /// <param name="messageKey"></param>
        /// <param name="languageInstans"></param>
        /// <param name="messageImage"></param>
        public static void handleExitMessage(string titleKey, string messageKey,
            string languageInstans = "OkModalWindow", MessageImage messageImage = MessageImage.Error)
        {
            // Keys are built as "Ralsaza.Common.Setup.Strings.{languageInstans}.{key}". For
            // example, titleKey "Title" with the default gives
            // "Ralsaza.Common.Setup.Strings.OkModalWindow.Title".
            var stringProvider = TranslationSource.Instance;

            new OkModalWindow(stringProvider["Ralsaza.Common.Setup.Strings." + languageInstans + "." + titleKey],
                              stringProvider["Ralsaza.Common.Setup.Strings." + languageInstans + "." + messageKey],
                              messageImage)
            {
                // No Owner is set, so the window gets a taskbar entry and is centred on the screen
                // rather than on another window.
                ShowInTaskbar = true,
                ShowActivated = true,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
            }.ShowDialog();

            // ShowDialog blocks until the window closes, so the process ends with exit code -1
            // only after the user dismisses the message, whichever button was used.
            Environment.Exit(-1);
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
                // Hidden rather than Collapsed, so the 32x32 image slot keeps its space and the
                // layout stays the same.
                imgType.Visibility = Visibility.Hidden;
                return;
            }

            // Create source
            BitmapImage myBitmapImage = new BitmapImage();
            myBitmapImage.BeginInit();
            // The enum name becomes the file name, e.g. Error gives Resources/Error.ico. Every
            // value other than None needs a matching .ico built into this assembly as a Resource.
            myBitmapImage.UriSource = new Uri(String.Format("pack://application:,,,/Ralsaza.Common.Setup;component/Resources/{0}.ico", _messageImage));
            myBitmapImage.EndInit();
            imgType.Source = myBitmapImage;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            isYes = true;
            Close();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // WindowStyle None removes the system title bar, so dragging is done here. DragMove is
            // only valid while the left button is down, which this event ensures.
            this.DragMove();
        }
    }
}
