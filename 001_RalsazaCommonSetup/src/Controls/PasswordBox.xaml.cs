using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ralsaza.Common.Setup.Controls
{
	public partial class PasswordBox : UserControl
	{
		/// <summary>
		/// Selects the reveal mode. True makes each click toggle the text. False shows the text
		/// only while the button is held down.
		/// </summary>
		public static readonly DependencyProperty ToggleOnClickProperty = DependencyProperty.Register(
				"ToggleOnClick", typeof(bool), typeof(PasswordBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
				   "Password", typeof(string), typeof(PasswordBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// This field is never assigned, so it holds default(Visibility), which is Visible.
		/// </summary>
		private readonly Visibility _visible;
		private readonly Visibility _collapsed = Visibility.Collapsed;

		private bool _isShow;

		public PasswordBox()
		{
			InitializeComponent();
		}

		public bool ToggleOnClick
		{
			get { return (bool)GetValue(ToggleOnClickProperty); }
			set { SetValue(ToggleOnClickProperty, value); }
		}
		public string Password
		{
			get { return (string)GetValue(PasswordProperty); }
			set { SetValue(PasswordProperty, value); }
		}
		/// <summary>
		/// Acts only when ToggleOnClick is true. Each click flips between the plain TextBox and the
		/// masked PasswordBox, and swaps the eye icons to match.
		/// </summary>
		private void btnShow_Click(object sender, RoutedEventArgs e)
		{
			if (ToggleOnClick)
			{
				_isShow = !_isShow;

				tbxPassword.Visibility = _isShow ? _visible : _collapsed;
				tbxPasswordhide.Visibility = _isShow ? _collapsed : _visible;
				OpenEye.Visibility = _isShow ? _collapsed : _visible;
				CloseEye.Visibility = _isShow ? _visible : _collapsed;
			}
		}
		/// <summary>
		/// These handlers use preview events because Button marks the bubbling left-button events
		/// as handled. They do nothing when ToggleOnClick is true.
		/// </summary>
		private void btnShow_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (!ToggleOnClick)
			{
				tbxPassword.Visibility = _visible;
				tbxPasswordhide.Visibility = _collapsed;
				OpenEye.Visibility = _collapsed;
				CloseEye.Visibility = _visible;
			}
		}
		private void btnShow_MouseUp(object sender, MouseButtonEventArgs e)
		{
			if (!ToggleOnClick)
			{
				tbxPassword.Visibility = _collapsed;
				tbxPasswordhide.Visibility = _visible;
				OpenEye.Visibility = _visible;
				CloseEye.Visibility = _collapsed;
			}
		}
	}
}
