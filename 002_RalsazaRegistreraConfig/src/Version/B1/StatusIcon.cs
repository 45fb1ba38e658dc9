/*
 * Shows the application in the notification area and opens a left-click menu for changing the
 * connected device's function mode, Mifare, EM, radio and line-ending settings. The constructor
 * builds the menu, then subscribes to the StateChanged event of the configurator from
 * RegistreraConfiguratorB1.GetInstance(false). Each event reruns ReadInfoFromConfigurator, which
 * refreshes the icon, the tooltip, which submenus are enabled, and the EM check marks. Every
 * submenu item carries a ConfigurationType tag; Subitem_Click uses that tag to route a click to
 * one Set...Config method, which identifies the clicked item by reference and sends the matching
 * value to the configurator. Dispose removes the subscription and releases the tray icon.
 */
using System;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Properties;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Views;

namespace Ralsaza.RegistreraConfig.Version.B1
{
    class StatusIcon : IStatusIcon, IDisposable
    {
        private readonly MainForm _mainForm;
        /// <summary>
        /// Owned by this instance; Dispose sets it to null, which is how a repeated Dispose call is
        /// detected.
        /// </summary>
        private NotifyIcon _icon = new NotifyIcon();
        /// <summary>
        /// Assigned by ReadInfoFromConfigurator, which the constructor calls, so it is set before
        /// any menu click can reach the Set...Config handlers.
        /// </summary>
        private RegistreraConfiguratorB1 _configurator;
        /// <summary>
        /// The five submenu parents (_menuItemEm, _menuItemFunctionMode, _menuItemLE,
        /// _menuItemMifare, _menuItemRadio) are enabled or disabled as a group by
        /// ReadInfoFromConfigurator; every other MenuItem field is a leaf item that a Set...Config
        /// method matches by reference.
        /// </summary>
        private MenuItem _menuItemEm;
        private MenuItem _menuItemFunctionMode;
        private MenuItem _menuItemFunctionModeCombi;
        private MenuItem _menuItemFunctionModeCopyEm;
        private MenuItem _menuItemFunctionModeCopyMf;
        private MenuItem _menuItemFunctionModeStandard;
        private MenuItem _menuItemLE;
        private MenuItem _menuItemMifare;
        private MenuItem _menuItemRadio;
        private MenuItem _miEmRalsaza;
        private MenuItem _miEmAssa;
        private MenuItem _miEmBewator13;
        private MenuItem _miEmBewator16;
        private MenuItem _miEmBewator8;
        private MenuItem _miEmFullIdDec;
        private MenuItem _miEmFullIdHex;
        private MenuItem _miEmNotUsed;
        private MenuItem _miEmRco;
        private MenuItem _miLineEndingAlways;
        private MenuItem _miLineEndingCaps;
        private MenuItem _miLineEndingNever;
        private MenuItem _miMifareNotUsed;
        private MenuItem _miMifareOne;
        private MenuItem _miMifareThree;
        private MenuItem _miMifareFour;
        private MenuItem _miMifareTwo;
        private MenuItem _miRadioInUse;
        private MenuItem _miRadioNotUsed;

        public StatusIcon(MainForm mainForm)
        {
            _mainForm = mainForm;
            // Initial icon and tooltip only; ReadInfoFromConfigurator below replaces them through
            // SetIcon according to the device contact state.
            _icon.Icon = Properties.Resources.RegistreraIcon;
            _icon.Text = GeneralStrings.ApplicationName;
            // BuildMenu must run before ReadInfoFromConfigurator, which dereferences the menu item
            // fields it fills; reversing the two would throw a NullReferenceException.
            _icon.ContextMenu = BuildMenu();
            _icon.DoubleClick += ShowMainForm;
            _icon.MouseClick += _icon_MouseClick;
            _icon.Visible = true;
            // The configurator keeps a reference to this handler until Dispose removes it, so an
            // undisposed StatusIcon keeps receiving state changes.
            RegistreraConfiguratorB1.GetInstance(false).StateChanged += StatusIcon_ConfigurationUpdated;

            // Brings the menu and icon in line with the current state immediately instead of
            // waiting for the first StateChanged.
            ReadInfoFromConfigurator();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Copies the labels of the main form's four Mifare entries onto the matching tray items,
        /// replacing the resource names set in CreateMenuItemMifare; the not-in-use item keeps its
        /// text.
        /// </summary>
        public void UpdateTexts()
        {
            _miMifareOne.Text = _mainForm.oneToolStripMenuItem.Text;
            _miMifareTwo.Text = _mainForm.twoToolStripMenuItem.Text;
            _miMifareThree.Text = _mainForm.threeToolStripMenuItem.Text;
            _miMifareFour.Text = _mainForm.fourToolStripMenuItem.Text;
        }

        /// <summary>
        /// The disposing flag is not consulted; the null check on _icon makes a second call do
        /// nothing, so the StateChanged handler is removed only once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_icon != null)
            {
                RegistreraConfiguratorB1.GetInstance(false).StateChanged -= StatusIcon_ConfigurationUpdated;

                _icon.Dispose();
            }
            _icon = null;
        }

        private void _icon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button is handled here, and nothing happens while the configurator
            // reports communication in progress; the right button is left to NotifyIcon, which
            // shows ContextMenu itself.
            if (e.Button != MouseButtons.Left) return;
            if (RegistreraConfiguratorB1.GetInstance(false).CommunicationInProgress) return;

            // ContextMenu.Show needs a Control to position against; a throwaway Control serves,
            // with the screen cursor position converted into its client coordinates, and it is
            // disposed once Show returns.
            using (var dummy = new Control())
                _icon.ContextMenu.Show(dummy, dummy.PointToClient(Cursor.Position));
        }

        private MenuItem AddSubMenuItem(MenuItem parentMenuItem, String name, ConfigurationType cfgType)
        {
            // RadioCheck draws a dot rather than a tick when Checked is set; Tag records the group
            // that Subitem_Click switches on, and every leaf shares that one handler.
            var mi = new MenuItem(name) { RadioCheck = true, Tag = cfgType };
            parentMenuItem.MenuItems.Add(mi);
            mi.Click += Subitem_Click;

            return mi;
        }

        private ContextMenu BuildMenu()
        {
            // Top-level order: show application, function mode, Mifare, EM, radio, line endings,
            // exit.
            var mn = new ContextMenu();

            var mi = new MenuItem(StatusIconStrings.ShowApplication);
            mi.Click += ShowMainForm;
            mn.MenuItems.Add(mi);
            mn.MenuItems.Add(CreateMenuItemFunctionMode());
            mn.MenuItems.Add(CreateMenuItemMifare());
            mn.MenuItems.Add(CreateMenuItemEm());
            mn.MenuItems.Add(CreateMenuItemRadio());
            mn.MenuItems.Add(CreateMenuItemLineEnding());
            mn.MenuItems.Add(StatusIconStrings.ExitApplication, Terminate_Click);

            return mn;
        }

        private MenuItem CreateMenuItemEm()
        {
            // Each Create... method stores its parent and leaf items in fields before returning
            // the parent, so later enable checks and reference comparisons find them.
            _menuItemEm = new MenuItem(Resources.GeneralStrings.Em4200);
            _miEmNotUsed = AddSubMenuItem(_menuItemEm, ConfigurationNames.NotInUse, ConfigurationType.Em);
            _miEmRalsaza = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Ralsaza, ConfigurationType.Em);
            _miEmFullIdDec = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Dec, ConfigurationType.Em);
            _miEmBewator8 = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Bewator8, ConfigurationType.Em);
            _miEmBewator13 = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Bewator13, ConfigurationType.Em);
            _miEmBewator16 = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Bewator16, ConfigurationType.Em);
            _miEmRco = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Rco, ConfigurationType.Em);
            _miEmAssa = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Assa, ConfigurationType.Em);
            _miEmFullIdHex = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Hex, ConfigurationType.Em);

            return _menuItemEm;
        }

        private MenuItem CreateMenuItemFunctionMode()
        {
            _menuItemFunctionMode = new MenuItem(MainViewStrings.FunctionMode);
            // SetFunctionModeConfig maps Standard to RegistreraFunctionMode.NotInUse, not to a
            // separate standard value.
            _menuItemFunctionModeStandard = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_Standard, ConfigurationType.FunctionMode);
            _menuItemFunctionModeCombi = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_Combi, ConfigurationType.FunctionMode);
            _menuItemFunctionModeCopyEm = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_CopyEM, ConfigurationType.FunctionMode);
            _menuItemFunctionModeCopyMf = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_CopyMF, ConfigurationType.FunctionMode);

            return _menuItemFunctionMode;
        }

        private MenuItem CreateMenuItemLineEnding()
        {
            _menuItemLE = new MenuItem(GeneralStrings.LineEndings);
            _miLineEndingCaps = AddSubMenuItem(_menuItemLE, GeneralStrings.FollowCaps, ConfigurationType.LineEnding);
            _miLineEndingAlways = AddSubMenuItem(_menuItemLE, GeneralStrings.Always, ConfigurationType.LineEnding);
            _miLineEndingNever = AddSubMenuItem(_menuItemLE, GeneralStrings.Never, ConfigurationType.LineEnding);

            return _menuItemLE;
        }

        private MenuItem CreateMenuItemMifare()
        {
            _menuItemMifare = new MenuItem(GeneralStrings.Mifare);
            _miMifareNotUsed = AddSubMenuItem(_menuItemMifare, ConfigurationNames.NotInUse, ConfigurationType.Mifare);
            _miMifareOne = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_First, ConfigurationType.Mifare);
            _miMifareTwo = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Second, ConfigurationType.Mifare);
            _miMifareThree = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Third, ConfigurationType.Mifare);
            // The fourth entry maps to MifareConfigurationNumber.Forth; UpdateTexts later
            // overwrites the labels of the four numbered entries.
            _miMifareFour = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Forth, ConfigurationType.Mifare);

            return _menuItemMifare;
        }

        private MenuItem CreateMenuItemRadio()
        {
            _menuItemRadio = new MenuItem(GeneralStrings.Radio);
            _miRadioNotUsed = AddSubMenuItem(_menuItemRadio, ConfigurationNames.NotInUse, ConfigurationType.Radio);
            _miRadioInUse = AddSubMenuItem(_menuItemRadio, ConfigurationNames.InUse, ConfigurationType.Radio);

            return _menuItemRadio;
        }

        private void ReadInfoFromConfigurator()
        {
            // Fetched again on each call; the Set...Config handlers use whichever instance was
            // stored last.
            _configurator = RegistreraConfiguratorB1.GetInstance(false);

            // The icon and tooltip are updated before the disable check, so they also reflect a
            // lost or unsupported device.
            SetIcon(_configurator);

            // Busy communication, no contact, or an old device each disable all five submenus; in
            // that case the check marks are left as they were.
            if (_configurator.CommunicationInProgress || !_configurator.ContactWithRegistrera || _configurator.ContactWithOldDevice)
            {
                _menuItemFunctionMode.Enabled = false;
                _menuItemMifare.Enabled = false;
                _menuItemEm.Enabled = false;
                _menuItemRadio.Enabled = false;
                _menuItemLE.Enabled = false;
            }
            else
            {
                _menuItemFunctionMode.Enabled = true;
                // Function mode, radio and line endings are enabled whenever the device is
                // reachable and idle; Mifare and EM additionally need the configurator's
                // Modify...Allowed flags.
                _menuItemMifare.Enabled = _configurator.ModifyMifareConfigurationAllowed;
                _menuItemEm.Enabled = _configurator.ModifyEmConfigurationAllowed;
                _menuItemRadio.Enabled = true;
                _menuItemLE.Enabled = true;

                // Only the EM submenu has its check marks refreshed here: all nine are cleared
                // first so exactly one ends up checked, or none if CurrentEmConfiguration matches
                // no case.
                _miEmRalsaza.Checked = false;
                _miEmAssa.Checked = false;
                _miEmBewator13.Checked = false;
                _miEmBewator16.Checked = false;
                _miEmBewator8.Checked = false;
                _miEmFullIdDec.Checked = false;
                _miEmFullIdHex.Checked = false;
                _miEmNotUsed.Checked = false;
                _miEmRco.Checked = false;

                switch (_configurator.CurrentEmConfiguration)
                {
                    case EmConfiguration.NotInUse:
                        _miEmNotUsed.Checked = true;
                        break;
                    case EmConfiguration.Ralsaza:
                        _miEmRalsaza.Checked = true;
                        break;
                    case EmConfiguration.FullIdDec:
                        _miEmFullIdDec.Checked = true;
                        break;
                    case EmConfiguration.Bewator8:
                        _miEmBewator8.Checked = true;
                        break;
                    case EmConfiguration.Bewator13:
                        _miEmBewator13.Checked = true;
                        break;
                    case EmConfiguration.Bewator16:
                        _miEmBewator16.Checked = true;
                        break;
                    case EmConfiguration.Rco:
                        _miEmRco.Checked = true;
                        break;
                    case EmConfiguration.Assa:
                        _miEmAssa.Checked = true;
                        break;
                    case EmConfiguration.FullIdHex:
                        _miEmFullIdHex.Checked = true;
                        break;
                }
            }
        }

        private void SetEmConfig(object sender)
        {
            // Compares the clicked item by reference with the stored fields; a sender matching
            // none sends nothing. The other Set...Config methods follow the same pattern.
            if (sender == _miEmNotUsed)
            {
                _configurator.SetEmConfiguration(EmConfiguration.NotInUse);
            }
            else if (sender == _miEmRalsaza)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Ralsaza);
            }
            else if (sender == _miEmFullIdDec)
            {
                _configurator.SetEmConfiguration(EmConfiguration.FullIdDec);
            }
            else if (sender == _miEmRco)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Rco);
            }
            else if (sender == _miEmBewator8)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Bewator8);
            }
            else if (sender == _miEmBewator13)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Bewator13);
            }
            else if (sender == _miEmBewator16)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Bewator16);
            }
            else if (sender == _miEmAssa)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Assa);
            }
            else if (sender == _miEmFullIdHex)
            {
                _configurator.SetEmConfiguration(EmConfiguration.FullIdHex);
            }
        }

        private void SetFunctionModeConfig(object sender)
        {
            if (sender == _menuItemFunctionModeStandard)
            {
                _configurator.SetFunctionMode(RegistreraFunctionMode.NotInUse);
            }
            else if (sender == _menuItemFunctionModeCombi)
            {
                // The combi entry maps to CombiMode1.
                _configurator.SetFunctionMode(RegistreraFunctionMode.CombiMode1);
            }
            else if (sender == _menuItemFunctionModeCopyEm)
            {
                _configurator.SetFunctionMode(RegistreraFunctionMode.CopyEm);
            }
            else if (sender == _menuItemFunctionModeCopyMf)
            {
                _configurator.SetFunctionMode(RegistreraFunctionMode.CopyMifare);
            }
        }

        private void SetIcon(RegistreraConfiguratorB1 configurator)
        {
            if (configurator.ContactWithRegistrera)
            {
                _icon.Icon = Properties.Resources.RegistreraIcon;
                // The version is appended in parentheses directly after the name, with no space;
                // for an old device the whole text is then replaced, so the version is not shown.
                _icon.Text = GeneralStrings.ApplicationName + "(" + configurator.RegistreraVersion + ")";
                if (configurator.ContactWithOldDevice)
                {
                    _icon.Text = GeneralStrings.ApplicationName + "( Device not supported )";
                }
            }
            else
            {
                // Without contact the tooltip loses the version.
                _icon.Icon = Properties.Resources.RegistreraIconNoContact;
                _icon.Text = GeneralStrings.ApplicationName;
            }
        }

        private void SetLineEndingConfig(object sender)
        {
            if (sender == _miLineEndingCaps)
            {
                // The caps entry maps to LineEndingMode.FollowCapsLock.
                _configurator.SetLineEndingMode(LineEndingMode.FollowCapsLock);
            }
            else if (sender == _miLineEndingAlways)
            {
                _configurator.SetLineEndingMode(LineEndingMode.Always);
            }
            else if (sender == _miLineEndingNever)
            {
                _configurator.SetLineEndingMode(LineEndingMode.Never);
            }
        }

        private void SetMifareConfig(object sender)
        {
            if (sender == _miMifareNotUsed)
            {
                _configurator.SetMifareConfiguration(MifareConfigurationNumber.NotInUse);
            }
            else if (sender == _miMifareOne)
            {
                _configurator.SetMifareConfiguration(MifareConfigurationNumber.First);
            }
            else if (sender == _miMifareTwo)
            {
                _configurator.SetMifareConfiguration(MifareConfigurationNumber.Second);
            }
            else if (sender == _miMifareThree)
            {
                _configurator.SetMifareConfiguration(MifareConfigurationNumber.Third);
            }
            else if (sender == _miMifareFour)
            {
                _configurator.SetMifareConfiguration(MifareConfigurationNumber.Forth);
            }
        }

        private void SetRadioConfig(object sender)
        {
            if (sender == _miRadioNotUsed)
            {
                _configurator.SetRadioConfiguration(RadioConfiguration.NotInUse);
            }
            else if (sender == _miRadioInUse)
            {
                _configurator.SetRadioConfiguration(RadioConfiguration.InUse);
            }
        }

        private void ShowMainForm(object sender, EventArgs e)
        {
            // Serves both the icon's double-click and the show-application menu entry.
            _mainForm.MakeVisible();
        }

        private void StatusIcon_ConfigurationUpdated(object sender, EventArgs e)
        {
            // Refreshes the whole tray state on every change, not only the part that changed.
            ReadInfoFromConfigurator();
        }

        private void Subitem_Click(object sender, EventArgs e)
        {
            // The casts hold because only leaves built by AddSubMenuItem subscribe here, each with
            // a ConfigurationType tag; a tag value not listed below is ignored.
            switch ((ConfigurationType)((MenuItem)sender).Tag)
            {
                case ConfigurationType.FunctionMode:
                    SetFunctionModeConfig(sender);
                    break;
                case ConfigurationType.Mifare:
                    SetMifareConfig(sender);
                    break;
                case ConfigurationType.Em:
                    SetEmConfig(sender);
                    break;
                case ConfigurationType.LineEnding:
                    SetLineEndingConfig(sender);
                    break;
                case ConfigurationType.Radio:
                    SetRadioConfig(sender);
                    break;
            }
        }

        private void Terminate_Click(object sender, EventArgs e)
        {
            // Ends all message loops and closes the application's windows.
            Application.Exit();
        }
    }
}
