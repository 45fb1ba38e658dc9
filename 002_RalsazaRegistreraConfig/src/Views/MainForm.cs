/*
 * Main window of a configuration tool for a USB-attached device. After the form is shown, a
 * 3-second timer queries WMI for USB devices. When the newer device appears and no configurator
 * exists, one is created and the UI is unlocked; when the device is lost or an older device is
 * detected, the UI is locked. Choosing a function mode docks a matching panel, and edits are
 * tracked in the static InternalChangeState. Send turns those edits, or a copy panel's data, into
 * a call on the configurator. While the code itself updates controls, it sets DontReactToChanges
 * so the change handlers ignore those updates.
 */
using Ralsaza.RegistreraConfig.Communication.Exceptions;
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Extensions;
using Ralsaza.RegistreraConfig.Version;
using Ralsaza.RegistreraConfig.Version.A3;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views.Panels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Views.Forms.B1;
using System.Configuration;
using Ralsaza.RegistreraConfig.Factories;
using System.IO;
using Ralsaza.RegistreraConfig.Properties;

namespace Ralsaza.RegistreraConfig.Views
{
    public partial class MainForm : Form
    {
        public MainForm(string culture)
        {
            // Only stored here; the language menu items write the culture to the exe configuration
            // for the next start instead of changing it in the running form.
            Culture = culture;
            InitializeComponent();
            // Must follow InitializeComponent, because LoadStrings writes into the controls
            // created there.
            LoadStrings();
            Icon = Properties.Resources.RegistreraIcon;
            Load += FormLoad;
            Shown += FormShown;
            FormClosed += MainFormClosed;
            // InternalChangeState is static, so this handler sees every change recorded by any
            // panel and keeps the Send button's enabled state in step with it.
            InternalChangeState.StateChanged += InternalChangeState_StateChanged;
            _swallower = new ExceptionSwallower(this);
        }
       
        /// <summary>
        /// A window message with this number, received in WndProc, restores and activates the form;
        /// FormShown writes the window handle to HandleFilePath so the window can be addressed by
        /// it.
        /// </summary>
        public const int MessageShow = 0x400;

        private const string HandleFileName = "Handle.dat";
        private readonly ExceptionSwallower _swallower;
        private Control _activePanel;

        public static string HandleFilePath
        {
            // GetTempPath returns a path ending in a separator, so plain concatenation yields a
            // file directly in the temp folder.
            get { return System.IO.Path.GetTempPath() + HandleFileName; }
        }

        public string Culture { get; set; }
        public string RegistreraVersion { get; set; }
        internal IStatusIcon StatusIcon { get; set; }

        /// <summary>
        /// Show alone does not undo a minimized state, so WindowState is reset to Normal before
        /// focusing and activating.
        /// </summary>
        internal void MakeVisible()
        {
            Show();
            WindowState = FormWindowState.Normal;
            this.Focus();
            Activate();
        }

        internal void SetStatusText(string statusText)
        {
            lblStatus.Text = statusText;
        }

        internal void UpdateConfiguration()
        {
            // The previous value is saved and restored in finally, so a caller that had already
            // suppressed change handling keeps it suppressed after this returns, even on an
            // exception.
            bool wasSuppressed = InternalChangeState.DontReactToChanges;
            InternalChangeState.DontReactToChanges = true;
            try
            {
                // Re-applies the default radio-button choices on the current panel with change
                // handling suppressed, so they are not recorded as user edits.
                if (_activePanel != null)
                    ((Panels.Version.FunctionModeBase)_activePanel).CheckDefaultRadioButton(true);
            }
            finally
            {
                InternalChangeState.DontReactToChanges = wasSuppressed;
            }
        }

        internal void UpdateFunctionModeComboBox()
        {
            bool wasSuppressed = InternalChangeState.DontReactToChanges;
            InternalChangeState.DontReactToChanges = true;
            try
            {
                // Setting DataSource and SelectedValue raises SelectedIndexChanged; the
                // suppression above makes CboFunctionMode_SelectedIndexChanged return early, so
                // the device's current mode is not marked as a user change.
                var functionModes = new BindingList<NameId>(_registreraConfigurator.GetFunctionModes());
                cboFunctionMode.DataSource = functionModes;
                cboFunctionMode.DisplayMember = "Name";
                cboFunctionMode.ValueMember = "Id";
                // Selects the entry whose Id equals the device's current function mode.
                cboFunctionMode.SelectedValue = _registreraConfigurator.RegistreraFunctionMode;
            }
            finally
            {
                InternalChangeState.DontReactToChanges = wasSuppressed;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Minimizing hides the window entirely; MakeVisible, triggered by MessageShow, brings
            // it back.
            if (WindowState == FormWindowState.Minimized && Visible)
            {
                Hide();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The message is acted on and then still passed to the base procedure.
            if (m.Msg == MessageShow)
                MakeVisible();
            base.WndProc(ref m);
        }

        private static void CheckForUsbDevice(out bool foundNew, out bool foundOld)
        {
            foundNew = false;
            foundOld = false;
            System.Management.ManagementObjectCollection busDevices;
            // Each result is a Win32_USBControllerDevice association, and its ToString text
            // contains the identifiers of the attached device that the substring checks look for.
            using (var searcher = new System.Management.ManagementObjectSearcher("Select * From Win32_USBControllerDevice"))
            {
                busDevices = searcher.Get();
            }

            // The collection and each object are disposed as the loop leaves them, including on
            // break.
            using (busDevices)
            foreach (System.Management.ManagementBaseObject busDevice in busDevices)
            using (busDevice)
            {
                string dependentString = busDevice.ToString();
                // Within each device the older pair is tested first. Both loops break on the first
                // match, so at most one of foundNew and foundOld comes back true.
                if (dependentString.IndexOf("VID_10C4") != -1 &&
                    dependentString.IndexOf("PID_82C5") != -1)
                {
                    foundOld = true;
                    break;
                }

                if (dependentString.IndexOf("VID_03EB") != -1 &&
                    dependentString.IndexOf("PID_2013") != -1)
                {
                    foundNew = true;
                    break;
                }
            }
        }

        /// <summary>
        /// The timer is stopped for the whole check so ticks cannot overlap while the WMI query and
        /// device setup run. FoundNewDevice calls Application.DoEvents, which would otherwise let
        /// another tick run inside this one. Every outcome restarts the timer.
        /// </summary>
        private void _FindDeviceTimer_Tick(object sender, EventArgs e)
        {
            _FindDeviceTimer.Stop();

            try
            {
                bool foundNew;
                bool foundOld;

                CheckForUsbDevice(out foundNew, out foundOld);
                HandleDevice(foundNew, foundOld);
                _FindDeviceTimer.Start();
            }
            catch (Exception ex)
            {
                // A device in contact when an exception arrives is treated as lost:
                // LockDownOnException drops the configurator and disables the UI.
                if (_registreraConfigurator != null && _registreraConfigurator.ContactWithRegistrera)
                {
                    LockDownOnException();
                    _FindDeviceTimer.Start();
                }
                // The LostDevice message is shown only when the last known state was an older
                // device; the flag is then cleared, so the message appears once.
                if (ex is DeviceNotFoundException)
                {
                    if (_oldDeviceFound)
                        SetStatusText(Resources.StatusMessages.LostDevice);
                    _oldDeviceFound = false;
                    _FindDeviceTimer.Start();
                }
                // Sets the flag so FormLoad and later ticks do not replace this status with the
                // generic not-found text.
                if (ex is OldDeviceException)
                {
                    _oldDeviceFound = true;
                    SetStatusText(Resources.StatusMessages.OlderRegistreraConnected);
                    _FindDeviceTimer.Start();
                }
                _FindDeviceTimer.Start();
            }
        }

        private void _registreraConfigurator_ChangeStatusText(object sender, EventArgs e)
        {
            // Shows the Status text of whichever configurator raised the event; senders of any
            // other type are ignored.
            if (sender != null && sender is IRegistreraConfigurator)
            {
                SetStatusText(((IRegistreraConfigurator)sender).Status);
            }
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no connected device the dialog gets an empty version string.
            _version = _registreraConfigurator !=null ? _registreraConfigurator.RegistreraVersion : string.Empty;

            using (var about = new AboutDialog(_version))
            {
                about.ShowDialog();
            }
        }

        private void BtnConfigure_Click(object sender, EventArgs e)
        {
            // Suppresses change handling while the configuration is sent. A failed send is shown in
            // a message box, and LockUpUi then reloads everything from the device with handling
            // re-enabled.
            InternalChangeState.DontReactToChanges = true;
            // Runs SendConfigurationToRegistrera through the ExceptionSwallower with the error
            // text to use if the send fails.
            _swallower.DoWork(Resources.ErrorMessages.UnknownErrorChangingConfig, SendConfigurationToRegistrera);
            // Reset to false rather than to a saved value, so change handling is on again before
            // LockUpUi reloads the UI.
            InternalChangeState.DontReactToChanges = false;
            // LockUpUi returns at once when no configurator exists, for example after the device
            // was lost during the send.
            LockUpUi();
        }

        private void CboFunctionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InternalChangeState.DontReactToChanges)
                return;
            // Marks the mode itself as changed, so CreateConfig puts the newly selected mode first
            // in the list it sends.
            InternalChangeState.FunctionMode = true;
            SetPanelToUse();
            UpdateConfiguration();
        }

        private void CheckStatusIcon()
        {
            // Called after a device is initialized and whenever the UI is locked down, so the
            // status icon follows the connection state.
            StatusIconFactory.Create(this);
        }

        private void CopyDataChanged(object sender, EventArgs e)
        {
            // Copy panels report edits through their own DataChanged event instead of
            // InternalChangeState, so the button is enabled directly.
            btnConfigure.Enabled = true;
        }

        private List<NameId> CreateConfig()
        {

            var config = new List<NameId>();
            // The selected function mode goes first whenever it changed or a copy panel is active.
            // Example: a changed mode plus one changed setting gives two entries, the mode's
            // NameId and then the panel's selection for that setting.
            if (InternalChangeState.FunctionMode || _activePanel is Views.Panels.ICopyPanel)
                config.Add((NameId)cboFunctionMode.SelectedItem);
            foreach (var item in InternalChangeState.GetConfigurationChanges())
            {
                // Reads the Id string from the EnumAttribute on the change's ConfigType; the
                // active panel uses it to return its current choice for that setting.
                var configType = item.ConfigType.GetAttributeValue<EnumAttribute, string>(ea => ea.Id);
                if (_activePanel != null)
                {
                    config.Add(((IFunctionPanel)_activePanel).GetSelected(configType));
                }
            }
            return config;
        }

        private void CreateConfigCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The card prompt stays visible while CreateConfigCard runs, and finally hides it
                // again even if the call throws. The exception itself is not caught here.
                pnlConfigCard.Visible = true;

                _registreraConfigurator.CreateConfigCard();
            }
            finally
            {
                pnlConfigCard.Visible = false;
            }
        }

        public void EnableDisableMenus()
        {
            // The create-card item is enabled only while the current Mifare configuration id
            // differs from the id of NotInUse.
            createMifarekonfigurationskortToolStripMenuItem.Enabled = _registreraConfigurator.GetCurrentMifareConfigurationId !=
                                                                     MifareConfigurationNumber.NotInUse.GetId();
        }

        private void EnglishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var appSettings = configuration.AppSettings.Settings;
            // The Culture key is added on first use and overwritten afterwards, and Save writes it
            // back to the application's config file.
            if (appSettings["Culture"] == null)
            {
                appSettings.Add("Culture", "en-US");
            }
            else
            {
                appSettings["Culture"].Value = "en-US";
            }
            configuration.Save();

            MessageBox.Show(Resources.GeneralStrings.NextStart);
        }
        private void EttToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // The static setting records which of the four Mifare configurations the dialog works
            // on; the number passed to ShowDialog matches it.
            MifareConfig.CurrentMainMifareToolstripSetting = "1";
            MifareConfigFactory.ShowDialog(_registreraConfigurator, 1);
            
            // Names of the Mifare configurations can change in the dialog, so menu and panel texts
            // are rebuilt afterwards.
            ReloadActivePanelTexts();
        }
        private void CheckVersion()
        {
            _version = _registreraConfigurator != null ? _registreraConfigurator.RegistreraVersion : string.Empty;
            // Any version in this list counts as old and hides the fourth Mifare menu item.
            // Example: "A3" sets _oldVersion true and breaks, while "B1" or an empty version ends
            // the loop with it false. The item is not re-shown here; UpdateTexts does that for
            // newer versions.
            var list = new List<string>{"A1","A2","A3","A4","A5","A6","A7","B0"};
            foreach (var item in list)
            {
                if (_version==item)
                {
                    _oldVersion = true;
                    fourToolStripMenuItem.Visible = false;
                    break;
                }
                else _oldVersion = false;
            }

        }
        private void FormLoad(object sender, EventArgs e)
        {
            try
            {
                // Any exception from here to the end of the try is swallowed, so loading
                // continues; the null check below then locks the UI when no configurator was
                // created.
                InitializeRegistreraConfigurator();

                CheckVersion();
                LockUpUi();

                // Checked first so the handler is not added a second time if LockUpUi already
                // registered it.
                if (_registreraConfigurator != null && !_registreraConfigurator.IsEventHandlerRegistered())
                    _registreraConfigurator.StateChanged += RegistreraConfigurationUpdated;
                 var mifareConfigB = new MifareConfig(_version);
                mifareConfigB.RegistreraVersion = _version;
                mifareConfigB.Hide();
                 this.Hide();
                
            }
            catch (Exception)
            {
        }
            // Runs even after a failed initialization, so menu texts are set whether or not a
            // device is present.
            UpdateTexts();
            if (_registreraConfigurator == null)
            {
                LockDownUi();
                // Keeps the older-device message from GetRegistreraVersion instead of overwriting
                // it with not-found.
                if(!_oldDeviceFound)
                    SetStatusText(Resources.StatusMessages.DeviceNotFound);
            }
        }

        private void FormShown(object sender, EventArgs e)
        {
            using (TextWriter tw = new StreamWriter(HandleFilePath))
            {
                // Writes the window handle as a number; MainFormClosed deletes the file again.
                tw.WriteLine(Handle);
                tw.Close();
            }

            if (WindowState == FormWindowState.Minimized)
                Hide();


            // Polling starts only after the form is first shown, every 3000 ms, that is every 3
            // seconds.
            _FindDeviceTimer = new Timer
            {
                Interval =3000,
            };
            _FindDeviceTimer.Tick += _FindDeviceTimer_Tick;
            _FindDeviceTimer.Start();
        }
        private void FoundNewDevice()
        {
            _oldDeviceFound = false;
            SetStatusText(Resources.StatusMessages.DeviceFoundLoadConfig);
            // Lets the status label repaint before initialization, which can take a while. It also
            // processes other pending messages, which is why the tick handler stops the timer
            // first.
            Application.DoEvents();
            InitializeRegistreraConfigurator();
            LockUpUi();
        }

        private string GetRegistreraVersion(bool forceNew)
        {
            try
            {
                // The first call passes forceNew to get the instance; the second uses false to
                // read the version from that same instance. An empty string is returned when there
                // is no contact.
                return RegistreraConfiguratorA3.GetInstance(forceNew).ContactWithRegistrera ? RegistreraConfiguratorA3.GetInstance(false).RegistreraVersion : string.Empty;
            }
            catch (OldDeviceException)
            {
                // An older device yields an empty version and an older-device status instead of an
                // exception.
                _oldDeviceFound = true;
                SetStatusText(Resources.StatusMessages.OlderRegistreraConnected);
                return string.Empty;
            }
        }

        private void HandleCopyPanel(ICopyPanel pnl)
        {
            var copyData = pnl.GetCopyData();
            // A mode change value of 0 to 3 with an invalid key shows NoValidKey rather than the
            // sent message, although the copy data is still sent. Example: 2 with KeyIsOk false
            // takes this branch; 4 or -1 takes the normal one.
            if (copyData.ConfigurationModeChange>=0 && copyData.ConfigurationModeChange<=3 && pnl.KeyIsOk == false)
            {
                SetStatusText(string.Format(Resources.ErrorMessages.NoValidKey, _registreraConfigurator.RegistreraVersion));
                _registreraConfigurator.SetMifareCopyConfiguration(copyData);
            }
            else
            {
                _registreraConfigurator.SetMifareCopyConfiguration(copyData);
                SetStatusText(string.Format(Resources.StatusMessages.ConfigSentVersion, _registreraConfigurator.RegistreraVersion));
                InternalChangeState.Reset();
            }
        }

        private void HandleDevice(bool foundNew, bool foundOld)
        {
            // A new device is set up only when no configurator exists; with one already present, a
            // detected new device changes nothing.
            if (_registreraConfigurator == null & foundNew)
            {
                FoundNewDevice();
            }
            if (!foundNew && !foundOld)
            {
                // Both exceptions are handled in _FindDeviceTimer_Tick, which turns them into
                // status texts and UI lockdown.
                throw new DeviceNotFoundException();
            }
            if (foundOld)
            {
                throw new OldDeviceException();
            }
        }


        private void HelpContentMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Program.GetHelpFilePath(), HelpNavigator.TableOfContents);
        }

        private void InitializeRegistreraConfigurator()
        {
          // Passes true for the factory's second argument and the version read from a freshly
          // forced instance.
          _registreraConfigurator = RegistreraConfiguratorFactory.Create(GetRegistreraVersion(true),true);

            _registreraConfigurator.ChangeStatusText += _registreraConfigurator_ChangeStatusText;

           
            if (_registreraConfigurator != null && _registreraConfigurator.ContactWithRegistrera)
            {
                // Status, version property and status icon are updated only when the device
                // answered.
                SetStatusText(string.Format(Resources.StatusMessages.ConfigLoaded, _registreraConfigurator.RegistreraVersion));
                RegistreraVersion = _registreraConfigurator.RegistreraVersion;
                CheckStatusIcon();
            }

        }

        private void InternalChangeState_StateChanged(object sender, EventArgs e)
        {
            // Copy panels can always be sent, so the button stays enabled for them even with no
            // recorded changes.
            btnConfigure.Enabled = InternalChangeState.IsChanged || _activePanel is Views.Panels.ICopyPanel;
        }

        private void LoadStrings()
        {
            // Texts come from resources of the current UI culture; ReloadActivePanelTexts calls
            // this again after Mifare names change.
            Text = Resources.GeneralStrings.ApplicationName;            
            changeMifarekonfigureringToolStripMenuItem.Text = Resources.MainViewStrings.MenuModifyMifare;
            konfigureraToolStripMenuItem.Text = Resources.MainViewStrings.MenuTool;
            createMifarekonfigurationskortToolStripMenuItem.Text =
                Resources.MainViewStrings.MenuCreateConfCard;
            resetRegistreraToolStripMenuItem.Text = Resources.MainViewStrings.MenuReset;
            helpMenuItem.Text = Resources.MainViewStrings.MenuHelp;
            helpContentMenuItem.Text = Resources.MainViewStrings.MenuHelpContent;
            LanguageToolStripMenuItem.Text = Resources.GeneralStrings.Language;
            EnglishToolStripMenuItem.Text = Resources.GeneralStrings.English;
            SwedishToolStripMenuItem.Text = Resources.GeneralStrings.Swedish;
            lblFunctionMode.Text = Resources.MainViewStrings.FunctionMode;
            btnConfigure.Text = Resources.MainViewStrings.Send;
            lblConfigCard.Text = Resources.MainViewStrings.SetCardOnDevice;
            lblCreateConfigCard.Text = Resources.MainViewStrings.CreateConfCard;
            aboutProgrammetToolStripMenuItem.Text = string.Format("{0} {1}...", Resources.MainViewStrings.MenuAbout, Resources.GeneralStrings.ApplicationName);
        }

        private void LockDownOnException()
        {
            // The version is read before the configurator is dropped so the lost-device message
            // can still name it.
            var oldVersion = _registreraConfigurator.RegistreraVersion;
            // Both handlers are removed so the dropped configurator no longer calls back into this
            // form.
            _registreraConfigurator.StateChanged -= RegistreraConfigurationUpdated;
            _registreraConfigurator.ChangeStatusText -= _registreraConfigurator_ChangeStatusText;

            _registreraConfigurator = null;
            RegistreraVersion = null;
          
            SetStatusText(string.Format(Resources.StatusMessages.LostDeviceVersion, oldVersion));
            LockDownUi();
        }

        private void LockDownUi()
        {
            // Disables the tools menu, mode selection, panel area and Send button, leaving only
            // the help menu usable.
            konfigureraToolStripMenuItem.Enabled = false;
            pnlFunctionMode.Enabled = false;
            pnlDock.Enabled = false;
            btnConfigure.Enabled = false;
            CheckStatusIcon();
        }

        private void LockUpUi()
        {
            if (_registreraConfigurator == null)
            {
                return;
            }
            // IsEventHandlerRegistered guards against subscribing RegistreraConfigurationUpdated
            // twice, since this runs on every reconnect, send and reset.
            if (!_registreraConfigurator.IsEventHandlerRegistered())
                _registreraConfigurator.StateChanged += RegistreraConfigurationUpdated;
            // A working device has been reached, so the older-device flag no longer applies.
            _oldDeviceFound = false;
            konfigureraToolStripMenuItem.Enabled=true;
            pnlFunctionMode.Enabled = true;
            pnlDock.Enabled = true;

            UpdateUiToRegistrera();
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form before the focused child control. F1
            // cycles the function mode; F5 to F8 step through group boxes 1 to 4 of the active
            // panel.
            if (e.KeyCode == Keys.F1)
                SelectNextFunctionMode();
            if (e.KeyCode == Keys.F5)
                SelectNextOnPanelGb1();
            if (e.KeyCode == Keys.F6)
                SelectNextOnPanelGb2();
            if (e.KeyCode == Keys.F7)
                SelectNextOnPanelGb3();
            if (e.KeyCode == Keys.F8)
                SelectNextOnPanelGb4();
        }

        private void MainFormClosed(object sender, FormClosedEventArgs e)
        {
            System.IO.File.Delete(HandleFilePath);
        }

        private void RegistreraConfigurationUpdated(object sender, EventArgs e)
        {
            // Raised by the configurator when the device state changes; the whole UI is rebuilt
            // from it.
            SetStatusText(string.Format(Resources.StatusMessages.ConfigLoaded, _registreraConfigurator.RegistreraVersion));
            UpdateUiToRegistrera();
        }

        private void ReloadActivePanelTexts()
        {
            LoadStrings();
            UpdateTexts();
            (_activePanel as IFunctionPanel).ReloadTexts(false);
        }

        private void RemovePanel(Control control)
        {
            if (pnlDock.Controls.Contains(control))
            {
                var panel = control as ICopyPanel;
                if (panel != null)
                    panel.DataChanged -= CopyDataChanged;
                // Removing the copy panel's DataChanged handler first stops a detached panel from
                // enabling the Send button.
                pnlDock.Controls.Remove(control);
            }
        }

        private void ResetRegistreraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // No is the default button, so pressing Enter does not reset the device.
                var result = MessageBox.Show(Resources.MainViewStrings.ConfirmResetRegistrera,
                    Resources.MainViewStrings.MenuReset, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    // Erase parameters before reset.
                    Settings.Default.DoormanDFChecked = false;
                    // The five stored checkbox settings are cleared and saved before the device
                    // reset, so they stay cleared even if ResetRegistrera then throws.
                    Settings.Default.DoormanDFFIRSTChecked = false;
                    Settings.Default.DoormanDFSECONDChecked = false;
                    Settings.Default.DoormanDFTHIRDChecked = false;
                    Settings.Default.DoormanDFFORTHNotChecked= false;
                     Settings.Default.Save();

                    _registreraConfigurator.ResetRegistrera();
                    // Reloads the function modes, panel and texts from the device after the reset.
                    LockUpUi();
                   
                    ReloadActivePanelTexts();
                }
            }
            catch (Exception ex)
            {
                // Any failure of the save, reset or reload is shown in an error box instead of
                // propagating.
                MessageBox.Show(this, ex.Message, Resources.ErrorMessages.Reset, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void SelectNextFunctionMode()
        {
            var count = cboFunctionMode.Items.Count;
            if (count == 0)
                return;
            // Wraps to the first entry after the last. Example: with 3 modes, index 2 goes to 0,
            // and index -1 (nothing selected) also goes to 0. The resulting SelectedIndexChanged
            // swaps the panel as a user choice would.
            cboFunctionMode.SelectedIndex = cboFunctionMode.SelectedIndex < count - 1 ? cboFunctionMode.SelectedIndex + 1 : 0;
        }

        private void SelectNextOnPanelGb1()
        {
            (_activePanel as IFunctionPanel)?.NextItemInGb1();
        }

        private void SelectNextOnPanelGb2()
        {
            (_activePanel as IFunctionPanel)?.NextItemInGb2();
        }

        private void SelectNextOnPanelGb3()
        {
            (_activePanel as IFunctionPanel)?.NextItemInGb3();
        }

        private void SelectNextOnPanelGb4()
        {
            (_activePanel as IFunctionPanel)?.NextItemInGb4();
        }

        private void SendConfigurationToRegistrera()
        {
            // Nothing is sent without a device, or when no changes are recorded and no copy panel
            // is active.
            if (_registreraConfigurator == null || (!InternalChangeState.IsChanged && !(_activePanel is Views.Panels.ICopyPanel)))
                return;
            SetStatusText(string.Format(Resources.StatusMessages.ChangingConfig, _registreraConfigurator.RegistreraVersion));
            // Lets the "changing configuration" status paint before the send runs.
            Application.DoEvents();
            var copyPanel = _activePanel as Views.Panels.ICopyPanel;
            if (copyPanel != null)
            {
                HandleCopyPanel(copyPanel);
            }
            else
            {                
                // Non-copy panels send the list built by CreateConfig through SetConfigCommon.
                _registreraConfigurator.SetConfigCommon(CreateConfig());
                SetStatusText(string.Format(Resources.StatusMessages.ConfigSentVersion, _registreraConfigurator.RegistreraVersion));
            }
            // Clears recorded changes after either path, so the next send starts from the device's
            // new state.
            InternalChangeState.Reset();
        }

        private void SetPanelToUse()
        {
            // Looks up the panel for the selected mode by its ConfigValue.
            var pnl = _registreraConfigurator.GetFunctionModePanel(((NameId)cboFunctionMode.SelectedItem).ConfigValue);
            RemovePanel(_activePanel);
            pnlDock.Controls.Add((Control)pnl);
            _activePanel = (Control)pnl;
            // Evaluated after _activePanel is replaced, so it reflects the new panel's kind.
            btnConfigure.Enabled = InternalChangeState.IsChanged || _activePanel is Views.Panels.ICopyPanel;
            if (pnl != null)
            {
                var copyPanel = pnl as ICopyPanel;
                if (copyPanel != null)
                {
                    // Copy panels are wired to CopyDataChanged here and unwired in RemovePanel
                    // when replaced.
                    copyPanel.DataChanged += CopyDataChanged;
                }
                pnl.Show(pnlDock, _registreraConfigurator, true);
            }
        }

        private void SwedishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var appSettings = configuration.AppSettings.Settings;
            if (appSettings["Culture"] == null)
            {
                // Same as the English item, writing sv-SE.
                appSettings.Add("Culture", "sv-SE");
            }
            else
            {
                appSettings["Culture"].Value = "sv-SE";
            }
            configuration.Save();

            MessageBox.Show(Resources.GeneralStrings.NextStart);
        }

        private void FourToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Fourth configuration; this item is visible only for versions not listed as old in
            // CheckVersion.
            MifareConfig.CurrentMainMifareToolstripSetting = "4";
            MifareConfigFactory.ShowDialog(_registreraConfigurator, 4);

            ReloadActivePanelTexts();
        }
       
        private void ThreeToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Third configuration, same pattern as the first.
            MifareConfig.CurrentMainMifareToolstripSetting = "3";
            MifareConfigFactory.ShowDialog(_registreraConfigurator, 3);

            ReloadActivePanelTexts();
        }
        private void TwoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Second configuration, same pattern as the first.
            MifareConfig.CurrentMainMifareToolstripSetting = "2";
            MifareConfigFactory.ShowDialog(_registreraConfigurator, 2);
            
            ReloadActivePanelTexts();
        }
        private void UpdateTexts()
        {
            lblFunctionMode.Text = Resources.MainViewStrings.FunctionMode;
           

            btnConfigure.Text = Resources.MainViewStrings.Send;
            var nameCreator = new MifareConfigurationNameCreator();
            // Names for the first three Mifare configurations are built from the configurator and
            // placed on the menu items below.
            var config1 = nameCreator.CreateName(_registreraConfigurator, MifareConfigurationNumber.First);
            var config2 = nameCreator.CreateName(_registreraConfigurator, MifareConfigurationNumber.Second);
            var config3 = nameCreator.CreateName(_registreraConfigurator, MifareConfigurationNumber.Third);
            
            
            // Refreshes _oldVersion from the current device, and the fourth item is named and
            // shown only when the version is not in the old list.
            CheckVersion();
            if (_oldVersion == false)
            {
                var nameCreatorB1 = new Version.B1.MifareConfigurationNameCreator();
                // The fourth name uses the B1 name creator and needs the configurator cast to
                // RegistreraConfiguratorB1.
                var config4 = nameCreatorB1.CreateName((Version.B1.RegistreraConfiguratorB1)_registreraConfigurator, Version.B1.MifareConfigurationNumber.Forth);
                fourToolStripMenuItem.Text = config4;
                fourToolStripMenuItem.Visible = true;
            }
                
            oneToolStripMenuItem.Text = config1;
            twoToolStripMenuItem.Text = config2;
            threeToolStripMenuItem.Text = config3;
            // Null when no configurator exists, which leaves the plain menu text and an empty card
            // label.
            var currName = _registreraConfigurator?.GetCurrentMifareConfigurationName;
            // Example: a current configuration name "X" gives the create-card text followed by "
            // (X)".
            createMifarekonfigurationskortToolStripMenuItem.Text = string.IsNullOrEmpty(currName)
                ? Resources.MainViewStrings.MenuCreateConfCard
                : Resources.MainViewStrings.MenuCreateConfCard + " (" + currName + ")";
            lblConfigCardConfigName.Text = !string.IsNullOrEmpty(currName)
                ? string.IsNullOrEmpty(currName) ? string.Empty : currName
                : string.Empty;

            // The status icon exists only after StatusIconFactory has set it, so it is refreshed
            // only when present.
            if (StatusIcon != null)
                StatusIcon.UpdateTexts();

        }

        private void UpdateUiToRegistrera()
        {
            // Order matters: the combo must hold the device's mode before SetPanelToUse reads its
            // selected item, and the panel must be in place before UpdateConfiguration sets its
            // defaults.
            UpdateFunctionModeComboBox();
            SetPanelToUse();
            UpdateConfiguration();
            UpdateTexts();
        }
    }
}
