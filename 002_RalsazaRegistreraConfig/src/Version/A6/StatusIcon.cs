/*
 * Shows a tray icon whose context menu lets the user pick the device's function mode, Mifare and
 * Em configuration, radio use and line ending. The constructor builds the menu, hooks StateChanged
 * on the configurator returned by RegistreraConfiguratorA6.GetInstance(false) and reads its state
 * once. Each submenu click goes to Subitem_Click, which uses the item's Tag to pick a category
 * setter. That setter matches the clicked item by reference and passes the enum value to the
 * configurator. Every StateChanged reruns ReadInfoFromConfigurator to refresh the icon, tooltip,
 * enabled menus and Em checkmarks, and Dispose detaches that handler.
 */
namespace Ralsaza.RegistreraConfig.Version.A6
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Resources;
    using Views;
    using Version.Interface;

    /// <summary>
    /// Represents the program's status icon through which the default settings
    /// may be modified 
    /// </summary>
    internal class StatusIcon : IStatusIcon, IDisposable
    {
        /// <summary>
        /// Set to null by Dispose, so a second Dispose call skips the unsubscribe and the icon
        /// disposal.
        /// </summary>
        private NotifyIcon _icon = new NotifyIcon();

        private readonly MainForm _mainForm;
        /// <summary>
        /// Assigned only in ReadInfoFromConfigurator, and every Set*Config method calls through it,
        /// so it must be read once, as the constructor does, before any menu click.
        /// </summary>
        private RegistreraConfiguratorA6 _configurator;

        /// <summary>
        /// Each submenu item is kept in a field because the Set*Config methods identify the clicked
        /// item by reference, and ReadInfoFromConfigurator toggles Enabled and Checked on them.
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
        private MenuItem _miMifareTwo;
        private MenuItem _miRadioInUse;
        private MenuItem _miRadioNotUsed;

        public StatusIcon(MainForm mainForm)
        {
            _mainForm = mainForm;

            // The icon and tooltip set here are placeholders; SetIcon replaces both during the
            // ReadInfoFromConfigurator call at the end of the constructor.
            _icon.Icon = Properties.Resources.RegistreraIcon;
            _icon.Text = GeneralStrings.ApplicationName;
            _icon.ContextMenu = BuildMenu();
            _icon.DoubleClick += ShowMainForm;
            _icon.MouseClick += _icon_MouseClick;
            // Made visible only after the menu and both click handlers are attached.
            _icon.Visible = true;

            // Update on event change
            RegistreraConfiguratorA6.GetInstance(false).StateChanged += StatusIcon_ConfigurationUpdated;

            // Must follow BuildMenu, since it sets Enabled and Checked on the menu item fields
            // that BuildMenu creates; it also assigns _configurator for later clicks.
            ReadInfoFromConfigurator();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void UpdateTexts()
        {
            // Replaces the resource texts given in CreateMenuItemMifare with the current texts of
            // the main form's three matching items; the constructor's BuildMenu call has already
            // created these items.
            _miMifareOne.Text = _mainForm.oneToolStripMenuItem.Text;
            _miMifareTwo.Text = _mainForm.twoToolStripMenuItem.Text;
            _miMifareThree.Text = _mainForm.threeToolStripMenuItem.Text;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The null check means only the first call detaches the handler and disposes the icon.
            if (_icon != null)
            {
                // Detaching keeps StateChanged from calling ReadInfoFromConfigurator on a disposed
                // icon.
                RegistreraConfiguratorA6.GetInstance(false).StateChanged -= StatusIcon_ConfigurationUpdated;
                _icon.Dispose();
            }

            _icon = null;
        }

        private void _icon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks open the menu here, and not while the configurator reports
            // communication in progress; right clicks reach the assigned ContextMenu through
            // NotifyIcon itself.
            if (e.Button != MouseButtons.Left) return;
            if (RegistreraConfiguratorA6.GetInstance(false).CommunicationInProgress) return;
            // ContextMenu.Show needs a control to position against, so a throwaway Control serves,
            // and PointToClient turns the screen cursor position into that control's coordinates.
            using (var mockParent = new Control())
                _icon.ContextMenu.Show(mockParent, mockParent.PointToClient(Cursor.Position));
        }

        private MenuItem AddSubMenuItem(MenuItem parentMenuItem, string name, ConfigurationType cfgType)
        {
            // RadioCheck draws a checked item with a radio dot rather than a check mark.
            var subItem = new MenuItem(name);
            subItem.RadioCheck = true;
            // The Tag carries the category that Subitem_Click switches on; every subitem shares
            // that one Click handler.
            subItem.Tag = cfgType;
            parentMenuItem.MenuItems.Add(subItem);
            subItem.Click += Subitem_Click;
            // Returned so the caller can store the item in its field.
            return subItem;
        }

        private ContextMenu BuildMenu()
        {
            // The top-level order is show application, function mode, Mifare, Em, radio, line
            // ending, then exit; the Create* calls also fill the menu item fields that later
            // methods use.
            var ms = new ContextMenu();

            var itemShowApp = new MenuItem(StatusIconStrings.ShowApplication);
            itemShowApp.Click += ShowMainForm;
            ms.MenuItems.Add(itemShowApp);

            ms.MenuItems.Add(CreateMenuItemFunctionMode());
            ms.MenuItems.Add(CreateMenuItemMifare());
            ms.MenuItems.Add(CreateMenuItemEm());
            ms.MenuItems.Add(CreateMenuItemRadio());
            ms.MenuItems.Add(CreateMenuItemLineEnding());

            // This overload creates the exit item with Terminate_Click as its Click handler.
            ms.MenuItems.Add(StatusIconStrings.ExitApplication, Terminate_Click);

            return ms;
        }

        private MenuItem CreateMenuItemEm()
        {
            _menuItemEm = new MenuItem(GeneralStrings.Em4200);

            // Nine Em choices, each tagged ConfigurationType.Em; SetEmConfig and the switch in
            // ReadInfoFromConfigurator map them to EmConfiguration values.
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

            // In SetFunctionModeConfig, Standard maps to RegistreraFunctionMode.NotInUse and Combi
            // maps to CombiMode1.
            _menuItemFunctionModeStandard = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_Standard,
                ConfigurationType.FunctionMode);
            _menuItemFunctionModeCombi = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_Combi,
                ConfigurationType.FunctionMode);
            _menuItemFunctionModeCopyEm = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_CopyEM,
                ConfigurationType.FunctionMode);
            _menuItemFunctionModeCopyMf = AddSubMenuItem(_menuItemFunctionMode, ConfigurationNames.Mode_CopyMF,
                ConfigurationType.FunctionMode);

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

            // The three numbered item texts start as resource defaults and can be replaced later
            // by UpdateTexts.
            _miMifareNotUsed = AddSubMenuItem(_menuItemMifare, ConfigurationNames.NotInUse, ConfigurationType.Mifare);
            _miMifareOne = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_First, ConfigurationType.Mifare);
            _miMifareTwo = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Second, ConfigurationType.Mifare);
            _miMifareThree = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Third, ConfigurationType.Mifare);

            return _menuItemMifare;
        }

        private MenuItem CreateMenuItemRadio()
        {
            _menuItemRadio = new MenuItem(GeneralStrings.Radio);

            // Two radio items, tagged ConfigurationType.Radio for SetRadioConfig.
            _miRadioNotUsed = AddSubMenuItem(_menuItemRadio, ConfigurationNames.NotInUse, ConfigurationType.Radio);
            _miRadioInUse = AddSubMenuItem(_menuItemRadio, ConfigurationNames.InUse, ConfigurationType.Radio);

            return _menuItemRadio;
        }

        private void ReadInfoFromConfigurator()
        {
            // Rereads the configurator instance on every refresh and updates the icon before the
            // menus.
            _configurator = RegistreraConfiguratorA6.GetInstance(false);
            SetIcon(_configurator);

            // All five category menus are disabled while communicating, when there is no contact,
            // or when contact is with an old device; for example, no contact with communication
            // idle still disables everything.
            if (_configurator.CommunicationInProgress || (!_configurator.ContactWithRegistrera || _configurator.ContactWithOldDevice))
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
                // With a usable device, function mode, radio and line ending are enabled, while
                // Mifare and Em depend on the configurator's permission flags.
                _menuItemMifare.Enabled = _configurator.ModifyMifareConfigurationAllowed;
                _menuItemEm.Enabled = _configurator.ModifyEmConfigurationAllowed;
                _menuItemRadio.Enabled = true;
                _menuItemLE.Enabled = true;

                // Clearing all nine Em checks first leaves at most one checked after the switch; a
                // value the switch does not list leaves none checked.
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
            // The clicked item is matched by reference against the Em fields; an item matching
            // none sends nothing to the configurator.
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
            // Uses the same reference matching as SetEmConfig, mapping the four function mode
            // items to RegistreraFunctionMode values.
            if (sender == _menuItemFunctionModeStandard)
            {
                _configurator.SetFunctionMode(RegistreraFunctionMode.NotInUse);
            }
            else if (sender == _menuItemFunctionModeCombi)
            {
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

        /// <summary>
        /// While contact lasts, the tooltip shows the version, or a not-supported note for an old
        /// device. On lost contact the icon image changes and the tooltip loses the version.
        /// </summary>
        private void SetIcon(RegistreraConfiguratorA6 configurator)
        {
            if (configurator.ContactWithRegistrera)
            {
                _icon.Icon = Properties.Resources.RegistreraIcon;
                // No space separates the name from the parenthesized version; for an old device
                // the next line overwrites this whole text.
                _icon.Text = GeneralStrings.ApplicationName + "(" + configurator.RegistreraVersion + ")";
                if (configurator.ContactWithOldDevice)
                {
                    _icon.Text = GeneralStrings.ApplicationName + "( Device not supported )";
                }
            }
            else
            {
                _icon.Icon = Properties.Resources.RegistreraIconNoContact;
                _icon.Text = GeneralStrings.ApplicationName;
            }
        }

        private void SetLineEndingConfig(object sender)
        {
            // Matches the clicked item by reference; FollowCaps, Always and Never map one-to-one
            // onto LineEndingMode values.
            if (sender == _miLineEndingCaps)
            {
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
            // Not in use and the three numbered items map onto MifareConfigurationNumber values;
            // the item texts do not affect which value is sent.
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
        }
        private void SetRadioConfig(object sender)
        {
            // Only two radio choices exist; any other sender is ignored.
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
            // Used by both the double-click on the icon and the show application menu item.
            _mainForm.MakeVisible();
        }

        private void StatusIcon_ConfigurationUpdated(object sender, EventArgs e)
        {
            // Runs on every StateChanged of the configurator until Dispose detaches it.
            ReadInfoFromConfigurator();
        }

        private void Subitem_Click(object sender, EventArgs e)
        {
            // The cast holds because Subitem_Click is attached only in AddSubMenuItem, which
            // always sets a ConfigurationType Tag.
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
            // Application.Exit closes the open forms and ends the message loops.
            Application.Exit();
        }
    }
}
