namespace Ralsaza.RegistreraConfig.Version
{
	using System;
	using System.Windows.Forms;

	using Ralsaza.RegistreraConfig.Properties;
	using Ralsaza.RegistreraConfig.Resources;
	using Ralsaza.RegistreraConfig.Version.Interface;
	using Ralsaza.RegistreraConfig.Views;

	/// <summary>
	/// Tray icon shown while no reader is connected; it only offers to show the main window or
	/// exit.
	/// </summary>
	internal class StatusIconNoDevice : IStatusIcon
	{
		private readonly MainForm _mainForm;
		private NotifyIcon _icon = new NotifyIcon();

		public StatusIconNoDevice(MainForm mainForm)
		{
			_mainForm = mainForm;
			_icon.Icon = Resources.RegistreraIcon;
			_icon.Text = GeneralStrings.ApplicationName + " (No Device found)";
			_icon.ContextMenu = BuildMenu();
			_icon.DoubleClick += ShowMainForm;
			_icon.MouseClick += _icon_MouseClick;

			// The icon appears as soon as it is constructed; disposing it removes it from the
			// tray.
			_icon.Visible = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this); // get rid of *and* any finalizer
		}

		public void UpdateTexts()
		{
			// The NO_DEVICE status icon has no texts
		}

		private void _icon_MouseClick(object sender, MouseEventArgs e)
		{
			// Only the left button is handled here; the right button already opens the context
			// menu.
			if (e.Button != MouseButtons.Left)
				return;

			// A throwaway control serves as the anchor so the menu opens at the cursor.
			using (Control c = new Control())
				_icon.ContextMenu.Show(c, c.PointToClient(Cursor.Position));
		}

		/// <summary>
		/// Builds the menu for the status icon.
		/// </summary>
		/// <returns></returns>
		private ContextMenu BuildMenu()
		{
			ContextMenu menu = new ContextMenu();
			var showMenuItem = new MenuItem(StatusIconStrings.ShowApplication);
			showMenuItem.Click += ShowMainForm;
			menu.MenuItems.Add(showMenuItem);
			menu.MenuItems.Add(StatusIconStrings.ExitApplication, Terminate_Click);
			return menu;
		}

		/// <summary>
		/// Disposes of the notify icon used by this status icon.
		/// </summary>
		/// <param name="disposing">
		/// <b>true</b> to release both managed and unmanaged resources;
		/// <b>false</b> to release only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls are harmless because the icon is set to null after the first dispose.
			if (_icon != null)
			{
				_icon.Dispose(); // release the icon resource.
			}

			_icon = null;
		}

		private void ShowMainForm(object sender, EventArgs e)
		{
			_mainForm.MakeVisible();
		}

		private void Terminate_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}
	}
}
