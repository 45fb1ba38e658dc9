/*
 * Lets a WPF PasswordBox, whose Password is not a dependency property, take part in data binding
 * through attached properties. Setting BindPassword to true hooks PasswordChanged, so each edit
 * copies Password into BoundPassword, and a binding that changes BoundPassword writes the text
 * back into the box. The private UpdatingPassword flag is raised only while HandlePasswordChanged
 * pushes a value, so the change callback knows not to write that same text back. BoundPassword
 * changes have effect only once BindPassword is true on the element.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralsaza.Common.Setup.Controller
{
	public static class PasswordBoxAssistant
	{
		public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached(
		   "BindPassword", typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false, OnBindPasswordChanged));
		public static readonly DependencyProperty BoundPassword = DependencyProperty.RegisterAttached(
		   "BoundPassword", typeof(string), typeof(PasswordBoxAssistant), new PropertyMetadata(string.Empty, OnBoundPasswordChanged));
		/// <summary>
		/// Private, so only this class raises or lowers it; it stays false except during
		/// HandlePasswordChanged.
		/// </summary>
		private static readonly DependencyProperty UpdatingPassword = DependencyProperty.RegisterAttached(
		   "UpdatingPassword", typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false));

		public static bool GetBindPassword(DependencyObject dp)
		{
			return (bool)dp.GetValue(BindPassword);
		}

		public static string GetBoundPassword(DependencyObject dp)
		{
			return (string)dp.GetValue(BoundPassword);
		}

		public static void SetBindPassword(DependencyObject dp, bool value)
		{
			dp.SetValue(BindPassword, value);
		}

		public static void SetBoundPassword(DependencyObject dp, string value)
		{
			dp.SetValue(BoundPassword, value);
		}

		private static bool GetUpdatingPassword(DependencyObject dp)
		{
			return (bool)dp.GetValue(UpdatingPassword);
		}

		private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
		{
			var passwordBox = sender as PasswordBox;

			// set a flag to indicate that we're updating the password
			SetUpdatingPassword(passwordBox, true);
			// push the new password into the BoundPassword property
			SetBoundPassword(passwordBox, passwordBox.Password);
			// Lowered again so that later BoundPassword changes coming from a binding are written
			// into the box.
			SetUpdatingPassword(passwordBox, false);
		}

		private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
		{
			if (!(dp is PasswordBox))
			{
				return;
			}

			var passwordBox = dp as PasswordBox;
			var oldBindPassword = (bool)e.OldValue;
			var newBindPassword = (bool)e.NewValue;

			// Removing before adding keeps at most one subscription, whichever way the flag flips.
			if (oldBindPassword)
			{
				passwordBox.PasswordChanged -= HandlePasswordChanged;
			}

			if (newBindPassword)
			{
				passwordBox.PasswordChanged += HandlePasswordChanged;
			}
		}

		private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var passwordBox = d as PasswordBox;
			if (d == null || !GetBindPassword(d))
			{
				return;
			}

			// handle recursive event calls
			passwordBox.PasswordChanged -= HandlePasswordChanged;
			// If the box itself caused this change, it already holds this text, so it is not
			// assigned again.
			var newPassword = (string)e.NewValue;

			if (!GetUpdatingPassword(passwordBox))
			{
				passwordBox.Password = newPassword;
			}

			// The handler is reattached because BindPassword is known to be true here.
			passwordBox.PasswordChanged += HandlePasswordChanged;
		}

		private static void SetUpdatingPassword(DependencyObject dp, bool value)
		{
			dp.SetValue(UpdatingPassword, value);
		}
	}
}
