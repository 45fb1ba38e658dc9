/*
 * Shows a tray icon for the A3 reader whose context menu switches its MIFARE, EM, radio and
 * line-ending settings. The constructor builds the menu once and keeps every submenu and item in a
 * field. It then copies the configurator singleton's state into the icon, item checks, MIFARE
 * captions and enabled flags, and repeats that copy on every StateChanged event. A submenu click
 * reads the ConfigurationType in the item's Tag to pick a Set method, which finds the value by
 * comparing the sender with the stored items and passes it to the configurator.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Properties;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views;

namespace Ralsaza.RegistreraConfig.Version.A3
{
    class StatusIcon : IStatusIcon, IDisposable
    {
        /// <summary>
        /// Each submenu click runs its configuration change through DoWork together with a failure
        /// message, rather than calling the Set methods directly.
        /// </summary>
        private readonly ExceptionSwallower _swallower = new ExceptionSwallower();
        /// <summary>
        /// Filled on each ReadInfoFromConfigurator call and used by the Set methods. The
        /// constructor's first read sets it before the StateChanged subscription.
        /// </summary>
        private RegistreraConfiguratorA3 _configurator;
        /// <summary>
        /// Dispose sets this to null. Its null check then makes a second Dispose skip both the
        /// unsubscribe and the icon release.
        /// </summary>
        private NotifyIcon _icon = new NotifyIcon();
        /// <summary>
        /// The four top-level submenus are enabled or disabled as whole groups in
        /// ReadInfoFromConfigurator, apart from the checks on their items.
        /// </summary>
        private MenuItem _menuItemEm;
        private MenuItem _menuItemLE;
        private MenuItem _menuItemMifare;
        private MenuItem _menuItemRadio;
        /// <summary>
        /// The Set methods identify a clicked item by reference against these fields, so each field
        /// must hold the very instance added to the menu.
        /// </summary>
        private MenuItem _miEmRalsaza;
        private MenuItem _miEmAssa;
        private MenuItem _miEmBewator13;
        private MenuItem _miEmBewator16;
        private MenuItem _miEmBewator8;
	    private MenuItem _miEmHex;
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
        private readonly MainForm _mainForm;

        /// <summary>
        /// The icon and the menu fields must exist before ReadInfoFromConfigurator, which writes to
        /// them. Its SetIcon call replaces the icon and text set here with ones that reflect the
        /// contact state.
        /// </summary>
        public StatusIcon(MainForm mainForm)
        {
            _mainForm = mainForm;
            _icon.Icon = Properties.Resources.RegistreraIcon;
            _icon.Text = GeneralStrings.ApplicationName;
            _icon.ContextMenu = BuildMenu();
            _icon.DoubleClick += ShowMainForm;
            // NotifyIcon opens ContextMenu on a right click by itself; this handler adds the same
            // menu for a left click.
            _icon.MouseClick += _icon_MouseClick;
            _icon.Visible = true;

            ReadInfoFromConfigurator();

            // Later state changes re-run the full read through StatusIcon_ConfigurationUpdated.
            RegistreraConfiguratorA3.GetInstance().StateChanged += StatusIcon_ConfigurationUpdated;
        }

        #region Public

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Copies captions from the main form's four MIFARE items, including the hidden fourth. The
        /// next ReadInfoFromConfigurator replaces the first three with names from
        /// MifareConfigurationNameCreator, so only the fourth keeps this text.
        /// </summary>
        public void UpdateTexts()
        {
            _miMifareOne.Text = _mainForm.oneToolStripMenuItem.Text;
            _miMifareTwo.Text = _mainForm.twoToolStripMenuItem.Text;
            _miMifareThree.Text = _mainForm.threeToolStripMenuItem.Text;
            _miMifareFour.Text = _mainForm.fourToolStripMenuItem.Text;
        }

        #endregion Public

        #region Protected

        /// <summary>
        /// Works the same for either value of disposing, and does something only while _icon is
        /// non-null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
	        if (_icon != null)
	        {
		        RegistreraConfiguratorA3.GetInstance().StateChanged -= StatusIcon_ConfigurationUpdated;
        
                _icon.Dispose();
	        }

            _icon = null;
        }

        #endregion Protected

        #region Private

        /// <summary>
        /// Only a left click opens the menu, and not while CommunicationInProgress is true. A
        /// temporary Control gives ContextMenu.Show something to anchor to, and PointToClient turns
        /// the screen cursor position into that control's coordinates.
        /// </summary>
        private void _icon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            if (RegistreraConfiguratorA3.GetInstance().CommunicationInProgress == true)
                return;

            using (var c = new Control())
                _icon.ContextMenu.Show(c, c.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// RadioCheck draws a checked item as a bullet. The Tag holds the ConfigurationType that
        /// Subitem_Click switches on. All items of one submenu share that Tag, so the Set methods
        /// tell them apart by reference.
        /// </summary>
        private MenuItem AddSubMenuItem(MenuItem parentMenuItem, string name, ConfigurationType cfgType)
        {
            var subItem = new MenuItem(name)
                        {RadioCheck = true, Tag = cfgType};

            parentMenuItem.MenuItems.Add(subItem);
            subItem.Click += Subitem_Click;
            
            return subItem;
        }

        /// <summary>
        /// Menu order: show application, the four settings submenus, then exit.
        /// </summary>
        private ContextMenu BuildMenu()
        {
            var menu = new ContextMenu();

            var itmShowApplication = new MenuItem(StatusIconStrings.ShowApplication);
            itmShowApplication.Click += ShowMainForm;
            menu.MenuItems.Add(itmShowApplication);

            menu.MenuItems.Add(CreateMenuItemMifare());
            menu.MenuItems.Add(CreateMenuItemEm());
            menu.MenuItems.Add(CreateMenuItemRadio());
            menu.MenuItems.Add(CreateMenuItemLineEnding());

            menu.MenuItems.Add(StatusIconStrings.ExitApplication, Terminate_Click);

            return menu;
        }

        /// <summary>
        /// Whether _miEmHex is visible is decided later in ReadInfoFromConfigurator from the reader
        /// version, not here.
        /// </summary>
        private MenuItem CreateMenuItemEm()
        {
            _menuItemEm = new MenuItem(GeneralStrings.Em4200);
            _miEmNotUsed = AddSubMenuItem(_menuItemEm, ConfigurationNames.NotInUse, ConfigurationType.Em);
            _miEmRalsaza = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Ralsaza, ConfigurationType.Em);
            _miEmBewator8 = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Bewator8, ConfigurationType.Em);
            _miEmBewator13 = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Bewator13, ConfigurationType.Em);
            _miEmBewator16 = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Bewator16, ConfigurationType.Em);
            _miEmRco = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Rco, ConfigurationType.Em);
            _miEmAssa = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Assa, ConfigurationType.Em);
            _miEmHex = AddSubMenuItem(_menuItemEm, ConfigurationNames.Em_Hex, ConfigurationType.Em);

            return _menuItemEm;
        }

        private MenuItem CreateMenuItemLineEnding()
        {
            _menuItemLE = new MenuItem(GeneralStrings.LineEndings);
            _miLineEndingCaps = AddSubMenuItem(_menuItemLE, GeneralStrings.FollowCaps, ConfigurationType.LineEnding);
            _miLineEndingAlways = AddSubMenuItem(_menuItemLE, GeneralStrings.Always, ConfigurationType.LineEnding);
            _miLineEndingNever = AddSubMenuItem(_menuItemLE, GeneralStrings.Never, ConfigurationType.LineEnding);

            return _menuItemLE;
        }

        /// <summary>
        /// Only the first three MIFARE captions get refreshed from the configurator; the fourth
        /// takes its text only from UpdateTexts and stays hidden, as the A3 reader has three
        /// configurations.
        /// </summary>
        private MenuItem CreateMenuItemMifare()
        {
            _menuItemMifare = new MenuItem(GeneralStrings.Mifare);
            _miMifareNotUsed = AddSubMenuItem(_menuItemMifare, ConfigurationNames.NotInUse, ConfigurationType.Mifare);
            _miMifareOne = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_First, ConfigurationType.Mifare);
            _miMifareTwo = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Second, ConfigurationType.Mifare);
            _miMifareThree = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Third, ConfigurationType.Mifare);
            _miMifareFour = AddSubMenuItem(_menuItemMifare, ConfigurationNames.Mf_Forth, ConfigurationType.Mifare);
            _miMifareFour.Visible = false;
            
            return _menuItemMifare;
        }
    
        private MenuItem CreateMenuItemRadio()
        {
            _menuItemRadio = new MenuItem(GeneralStrings.Radio);
            _miRadioNotUsed = AddSubMenuItem(_menuItemRadio, ConfigurationNames.NotInUse, ConfigurationType.Radio);
            _miRadioInUse = AddSubMenuItem(_menuItemRadio, ConfigurationNames.InUse, ConfigurationType.Radio);
            
            return _menuItemRadio;
        }

        /// <summary>
        /// Refreshes every part of the icon from the configurator singleton. The contact flag is
        /// read once and passed on, so all item checks follow the same reading, and without contact
        /// every item ends up unchecked. The cast throws if GetInstance returns another
        /// configurator type.
        /// </summary>
        private void ReadInfoFromConfigurator()
        {
            _configurator = (RegistreraConfiguratorA3)RegistreraConfiguratorA3.GetInstance();
            
            var inContact = _configurator.ContactWithRegistrera;
            
            SetIcon(_configurator);
            UpdateMifareGuiElements(_configurator, inContact);
            UpdateEmGuiElements(_configurator, inContact);
            UpdateRadioGuiElements(_configurator, inContact);
            UpdateLineEndingGuiElements(_configurator, inContact);
            UpdateMifareConfigGuiElements();

            // While a transfer runs, or without contact, all four submenus are disabled. Otherwise
            // MIFARE and EM follow the configurator's permission flags, while radio and line
            // endings are always enabled.
            if (_configurator.CommunicationInProgress || !_configurator.ContactWithRegistrera)
            {
                _menuItemMifare.Enabled = false;
                _menuItemEm.Enabled = false;
                _menuItemRadio.Enabled = false;
                _menuItemLE.Enabled = false;
            }
            else
            {
                _menuItemMifare.Enabled = _configurator.ModifyMifareConfigurationAllowed;
                _menuItemEm.Enabled = _configurator.ModifyEmConfigurationAllowed;
                _menuItemRadio.Enabled = true;
                _menuItemLE.Enabled = true;
            }

            //Support hexadecimal in Registrera released after A0
            _miEmHex.Visible = RegistreraConfiguratorA3.GetInstance().RegistreraVersion.CompareTo("A1") >= 0 ? true: false;
        }

        /// <summary>
        /// Maps the clicked EM item to its EmConfiguration. A sender matching none of the eight
        /// items sends nothing.
        /// </summary>
        private void SetEmConfig(object sender)
        {
            if (sender == _miEmNotUsed)
            {
                _configurator.SetEmConfiguration(EmConfiguration.NotInUse);
            }
            else if(sender == _miEmRalsaza)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Ralsaza);
            }
            else if (sender == _miEmRco)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Rco);
            }
            else if(sender == _miEmBewator8)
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
            else if (sender == _miEmHex)
            {
                _configurator.SetEmConfiguration(EmConfiguration.Hexadecimalt);
            }

        }

        /// <summary>
        /// Without contact the tooltip loses the version.
        /// </summary>
        private void SetIcon(RegistreraConfiguratorA3 configurator)
        {
            // A null configurator is treated like lost contact and gets the no-contact icon.
            if (configurator != null && configurator.ContactWithRegistrera)
            {
                _icon.Icon = Properties.Resources.RegistreraIcon;
                _icon.Text = GeneralStrings.ApplicationName + "(" + configurator.RegistreraVersion + ")";
            }
            else
            {
                _icon.Icon = Properties.Resources.RegistreraIconNoContact;
                _icon.Text = GeneralStrings.ApplicationName;
            }
        }

        /// <summary>
        /// Maps the three line-ending items to LineEndingMode values; any other sender does
        /// nothing.
        /// </summary>
        private void SetLineEndingConfig(object sender)
        {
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

        /// <summary>
        /// Handles the not-used item and slots one to three. No branch matches _miMifareFour, so
        /// that item sends nothing.
        /// </summary>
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
        }

        /// <summary>
        /// Maps the two radio items to RadioConfiguration values; any other sender does nothing.
        /// </summary>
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

        /// <summary>
        /// Wired both to the icon's double-click and to the show application menu item.
        /// </summary>
        private void ShowMainForm(object sender, EventArgs e)
        {
            _mainForm.MakeVisible();
        }

        /// <summary>
        /// Re-reads the whole state on every StateChanged, whatever part changed.
        /// </summary>
        private void StatusIcon_ConfigurationUpdated(object sender, EventArgs e)
        {
            ReadInfoFromConfigurator();
        }

        /// <summary>
        /// Only items built by AddSubMenuItem get this handler, and each one carries one of the
        /// four tags handled in the switch.
        /// </summary>
        private void Subitem_Click(object sender, EventArgs e)
        {
            _swallower.DoWork(
                "Kunde inte ändra konfiguration",
                () =>
                    {
                        switch ((ConfigurationType) ((MenuItem) sender).Tag)
                        {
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
                    });
        }

        private void Terminate_Click(object sender, EventArgs e)
    {
        Application.Exit();
    }

        /// <summary>
        /// An item is checked only when it matches the current value and there is contact, so at
        /// most one EM item is checked. With Rco current and contact, only _miEmRco is checked. The
        /// &amp; on two bools gives the same result as &amp;&amp; but evaluates both sides.
        /// </summary>
        private void UpdateEmGuiElements(RegistreraConfiguratorA3 configurator, bool inContact)
        {
            var currentEmConfiguration = configurator.CurrentEmConfiguration;
            _miEmNotUsed.Checked = currentEmConfiguration == EmConfiguration.NotInUse & inContact;
            _miEmRalsaza.Checked = currentEmConfiguration == EmConfiguration.Ralsaza & inContact;
            _miEmBewator8.Checked = currentEmConfiguration == EmConfiguration.Bewator8 & inContact;
            _miEmBewator13.Checked = currentEmConfiguration == EmConfiguration.Bewator13 & inContact;
            _miEmBewator16.Checked = currentEmConfiguration == EmConfiguration.Bewator16 & inContact;
            _miEmRco.Checked = currentEmConfiguration == EmConfiguration.Rco & inContact;
            _miEmAssa.Checked = currentEmConfiguration == EmConfiguration.Assa & inContact;
            _miEmHex.Checked = currentEmConfiguration == EmConfiguration.Hexadecimalt & inContact;
        }

        /// <summary>
        /// Same check rule as the EM items, applied to the three line-ending modes.
        /// </summary>
        private void UpdateLineEndingGuiElements(RegistreraConfiguratorA3 configurator, bool inContact)
        {
            var currentLineEnding = configurator.CurrentLineEndingMode;
            _miLineEndingCaps.Checked = currentLineEnding == LineEndingMode.FollowCapsLock & inContact;
            _miLineEndingAlways.Checked = currentLineEnding == LineEndingMode.Always & inContact;
            _miLineEndingNever.Checked = currentLineEnding == LineEndingMode.Never & inContact;
        }

        /// <summary>
        /// Captions for slots one to three come from MifareConfigurationNameCreator using the
        /// stored configurator. The fourth item's caption is left alone here.
        /// </summary>
        private void UpdateMifareConfigGuiElements()
        {
            var nameCreator = new MifareConfigurationNameCreator();
            _miMifareOne.Text = nameCreator.CreateName(_configurator, MifareConfigurationNumber.First);
            _miMifareTwo.Text = nameCreator.CreateName(_configurator, MifareConfigurationNumber.Second);
            _miMifareThree.Text = nameCreator.CreateName(_configurator, MifareConfigurationNumber.Third);
        }

        /// <summary>
        /// Same check rule for the MIFARE items; the fourth item is never checked here.
        /// </summary>
        private void UpdateMifareGuiElements(RegistreraConfiguratorA3 configurator, bool inContact)
        {
            var currentMifare = configurator.CurrentMifareConfiguration;
            _miMifareOne.Checked = currentMifare == MifareConfigurationNumber.First & inContact;
            _miMifareTwo.Checked = currentMifare == MifareConfigurationNumber.Second & inContact;
            _miMifareThree.Checked = currentMifare == MifareConfigurationNumber.Third & inContact;
            _miMifareNotUsed.Checked = currentMifare == MifareConfigurationNumber.NotInUse & inContact;
        }

        /// <summary>
        /// Same check rule for the radio items, based on RadioCurrentlyEnabled.
        /// </summary>
        private void UpdateRadioGuiElements(RegistreraConfiguratorA3 configurator, bool inContact)
        {
            var currentRadio = configurator.RadioCurrentlyEnabled;
            _miRadioNotUsed.Checked = currentRadio == RadioConfiguration.NotInUse & inContact;
            _miRadioInUse.Checked = currentRadio == RadioConfiguration.InUse & inContact;
        }

        #endregion Private
    }
}
