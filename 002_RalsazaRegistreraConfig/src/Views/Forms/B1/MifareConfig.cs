/*
 * A modal dialog that edits one Mifare configuration slot and sends it to the device through the
 * RegistreraConfiguratorB1 singleton. The slot constructor loads the stored configuration and
 * checks the radio button for its type. That check raises RbType_CheckedChanged, which calls
 * SetCurrentControl to dock the matching editor in the split container's left panel, and the
 * loaded configuration is then handed to that editor. Switching type rebuilds the editor but
 * carries the configuration object across. Send reads the configuration back from the editor,
 * records in the application settings whether the slot is DESFire, and the success callback closes
 * the dialog with OK.
 */
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Properties;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.B1;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.B1;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.Forms.B1
{
    /// <summary>
    /// Two construction paths: the version-string constructor sets the name limits and shows a UID
    /// editor without loading any slot, while the slot constructor loads, titles and prepares a
    /// stored configuration for sending.
    /// </summary>
    internal class MifareConfig : Form
    {
        /// <summary>
        /// Read by the Load handler, so it must be set between construction and showing the form
        /// for its value to reach _version.
        /// </summary>
        public string RegistreraVersion { get; set; }

        private readonly ExceptionSwallower _swallower;
        private readonly MifareConfigurationNumber _configurationNumber;
        /// <summary>
        /// The editor docked in the panel; its MifareConfiguration is the object being edited and
        /// later sent.
        /// </summary>
        private MifareConfigurationBaseControl _currentControl;
        /// <summary>
        /// Static, so it is shared by every instance: each InitializeComponent replaces it with the
        /// newest form's button.
        /// </summary>
        public static RadioButton rbTypeDMDes;
        private IRegistreraConfigurator _registreraConfigurator;
        private string _version;

        public static string CurrentMainMifareSetting { get; set; }
        /// <summary>
        /// Static slot selector compared against "1" to "4" by Send and NotDoormanDF to pick which
        /// per-slot DESFire setting to write; any other value writes only the shared
        /// DoormanDFChecked flag.
        /// </summary>
        public static string CurrentMainMifareToolstripSetting { get; set; }

        private void MifareConfig_Load(object sender, EventArgs e)
        {
            // Runs when the form is first shown and overwrites the version the constructor stored,
            // so _version becomes null if RegistreraVersion was never set.
            _version = RegistreraVersion;
        }



        /// <summary>
        /// This overload sets the name length limit from the version: listed older versions allow
        /// 10 characters and hide the DESFire option, all others allow 15 and show it. It starts
        /// with the UID editor, as a slot without a stored type does.
        /// </summary>
        public MifareConfig(string registreraVersion) : base()
        {
            InitializeComponent();
            rbTypeDMDes.Hide();
            _version = registreraVersion;
            // For example, "B0" compared with "A1" is positive, so the editor gets true, while
            // "A0" gives false.
            SetCurrentControl(new ConfigControlUid(string.Compare(_version, "A1") >= 0));

            // DoormanDF i versionerna A1-A7 samt B0 har max tecken 10
            var maxTenChars = new List<string> { "A1", "A2", "A3", "A4", "A5", "A6", "A7", "B0" };
            // Contains is an exact, case-sensitive match, so "b0" falls to the 15-character
            // branch.
            if (maxTenChars.Contains(_version))
            {
                tbName.MaxLength = 10;
                lblMaxInfo.Text = "Max 10 tecken";
            }
            else
            {
                rbTypeDMDes.Show();
                tbName.MaxLength = 15;
                lblMaxInfo.Text = "Max 15 tecken";
            }
        }

        public MifareConfig(RegistreraConfiguratorB1 configurator, MifareConfigurationNumber configurationNumber)
        {
            // The only place the slot number is set; Send and ConfigNumber depend on it.
            _configurationNumber = configurationNumber;

            InitializeComponent();
            // Called while tbName.MaxLength still holds the designer value 15, so the max-length
            // label shows 15.
            LoadStrings();
            var mifareConfigurationNameCreator = new MifareConfigurationNameCreator();
            // The configurator argument is used only here, to build the slot's display name for
            // the title.
            Text = MifareConfigStrings.Title + " " + mifareConfigurationNameCreator.CreateName(configurator, configurationNumber);
            this.Icon = Properties.Resources.RegistreraIcon;

            // Loads from the shared singleton rather than the argument; when the slot has nothing
            // stored, a fresh MifareConfiguration is used and its CType picks the editor below.
            var configuration = RegistreraConfiguratorB1.GetInstance(false).GetMifareConfiguration(configurationNumber);

            if (configuration == null)
                configuration = new MifareConfiguration();

            tbName.Text = configuration.Name;

            // InitializeComponent leaves every radio button unchecked, so setting Checked here
            // raises CheckedChanged and builds the editor; an unknown type gets the UID editor.
            switch (configuration.CType)
            {

                case ConfigType.DOORMANDF:
                    rbTypeDMDes.Checked = true;
                    break;
                case ConfigType.Sector:
                    rbTypeSector.Checked = true;
                    break;
                case ConfigType.Mad:
                    rbTypeMad.Checked = true;
                    break;
                case ConfigType.UId:
                    rbTypeUid.Checked = true;
                    break;
                default:
                    rbTypeUid.Checked = true;
                    break;
            }
            // _currentControl is set as a side effect of checking a radio button above; every
            // ConfigType path checks one, so it is non-null here.
            _currentControl.MifareConfiguration = configuration;
            _swallower = new ExceptionSwallower(this);
        }

        /// <summary>
        /// Load the strings from the string-file for Swedish or English
        /// </summary>
        private void LoadStrings()
        {
            lblConfigName.Text = MifareConfigStrings.Name;
            rbTypeMad.Text = MifareConfigStrings.Mad;
            rbTypeSector.Text = MifareConfigStrings.Sector;
            rbTypeUid.Text = MifareConfigStrings.Uid;
            btnSendReg.Text = MifareConfigStrings.Send;
            btnCancel.Text = MifareConfigStrings.Cancel;
            statusLabel.Text = string.Empty;
            // The resource string's placeholder is filled with the current MaxLength.
            lblMaxInfo.Text = string.Format(MifareConfigStrings.MaxNameLengthInfo, tbName.MaxLength);
        }

        /// <summary>
        /// Om inte Doorman DF utan Uid, Sector eller Mad reset alla cheackBoxar
        /// </summary>
        private void NotDoormanDF()
        {
            // Slots 1 to 3 clear their flag, while slot 4's setting is stored inverted, so
            // clearing DESFire there sets DoormanDFFORTHNotChecked to true.
            if (CurrentMainMifareToolstripSetting == "1")
            {
                Settings.Default.DoormanDFFIRSTChecked = false;
            }
            if (CurrentMainMifareToolstripSetting == "2")
            {
                Settings.Default.DoormanDFSECONDChecked = false;
            }
            if (CurrentMainMifareToolstripSetting == "3")
            {
                Settings.Default.DoormanDFTHIRDChecked = false;
            }
            if (CurrentMainMifareToolstripSetting == "4")
            {
                Settings.Default.DoormanDFFORTHNotChecked = true;
            }

            // The shared flag is cleared for any slot value, and this single Save persists every
            // change made above.
            Settings.Default.DoormanDFChecked = false;
            Settings.Default.Save();
        }

        /// <summary>
        /// Swap userControl based on selected radiobutton
        /// </summary>
        private void RbType_CheckedChanged(object sender, EventArgs e)
        {
            var rb = sender as RadioButton;
            // A selection change raises CheckedChanged twice, once for the button turning off and
            // once for the one turning on; only the latter rebuilds the editor, and the null test
            // covers senders that are not radio buttons.
            if (rb == null || rb.Checked == false)
                return;

            // Taken from the singleton rather than _version, so the editor flag follows the
            // connected configurator's version.
            bool isVersionA1OrAbove = RegistreraConfiguratorB1.GetInstance(false).RegistreraVersion.CompareTo("A1") >= 0;

            // The saved DESFire flag for this slot is set or cleared only on a click of Send, so
            // a dialog that is cancelled leaves it as it was.
            if (rb == rbTypeUid && (_currentControl == null || _currentControl.GetType() != typeof(ConfigControlUid)))
            {
                SetCurrentControl(new ConfigControlUid(isVersionA1OrAbove));
            }
            else if (rb == rbTypeSector && (_currentControl == null || _currentControl.GetType() != typeof(ConfigControlSector)))
            {
                SetCurrentControl(new ConfigControlSector(isVersionA1OrAbove));
            }
            else if (rb == rbTypeMad && (_currentControl == null || _currentControl.GetType() != typeof(ConfigControlMad)))
            {
                SetCurrentControl(new ConfigControlMad(isVersionA1OrAbove));
            }
            else if (rb == rbTypeDMDes && (_currentControl == null || _currentControl.GetType() != typeof(ConfigControlDoormanDF)))
            {
                SetCurrentControl(new ConfigControlDoormanDF(isVersionA1OrAbove));
            }
        }

        /// <summary>
        /// Swap userControl, used in RbType_CheckedChange
        /// </summary>
        /// <param name="newControl"></param>
        private void SetCurrentControl(MifareConfigurationBaseControl newControl)
        {
            // Pull the configuration out before disposing the old editor; for example, switching
            // from Sector to MAD hands the same object, with the fields set so far, to the new MAD
            // editor.
            MifareConfiguration config = null;
            if (_currentControl != null)
            {
                config = (MifareConfiguration)_currentControl.MifareConfiguration;
                splitContainer1.Panel1.Controls.Remove(_currentControl);
                // Disposed after removal because the panel no longer holds it.
                _currentControl.Dispose();
            }
            splitContainer1.Panel1.Controls.Add(newControl);
            newControl.Dock = DockStyle.Fill;
            _currentControl = newControl;

            // Keep the configuration if already done some work.
            if (config != null)
                _currentControl.MifareConfiguration = config;
        }

        // Register clicked - send the new configuration
        private void BtnSendReg_Click(object sender, EventArgs e)
        {
            // The name comes from the form's text box and is written onto the editor's object just
            // before sending.
            var configuration = (MifareConfiguration)_currentControl.MifareConfiguration;
            configuration.Name = tbName.Text;

            // For DoormanDF, vi vill ha en checkbox per mifarekonfiguration, så därför 4st.
            if (rbTypeDMDes.Checked)
            {
                if (CurrentMainMifareToolstripSetting == "1")
                {
                    Settings.Default.DoormanDFFIRSTChecked = true;
                    Settings.Default.Save();
                }
                if (CurrentMainMifareToolstripSetting == "2")
                {
                    Settings.Default.DoormanDFSECONDChecked = true;
                    Settings.Default.Save();
                }
                if (CurrentMainMifareToolstripSetting == "3")
                {
                    Settings.Default.DoormanDFTHIRDChecked = true;
                    Settings.Default.Save();
                }
                if (CurrentMainMifareToolstripSetting == "4")
                {
                    // Slot 4's flag is inverted: false means DESFire is in use.
                    Settings.Default.DoormanDFFORTHNotChecked = false;
                    Settings.Default.Save();
                }

                Settings.Default.DoormanDFChecked = true;
                Settings.Default.Save();
            }
            else
            {
                NotDoormanDF();
            }

            // Disables the whole form so Send and the type choice cannot be used while the
            // transfer runs; the failure callback re-enables it.
            Enabled = false;
            statusLabel.Text = StatusMessages.SendingMifareConfiguration;
            RegistreraConfiguratorB1.GetInstance(false).SendMifareConfiguration(_configurationNumber, configuration,
                () =>
                    {
                        // Setting DialogResult lets the caller of the modal dialog see OK; Close
                        // then ends the dialog.
                        DialogResult = DialogResult.OK;
                        Close();
                    },
                ex =>
                    {
                        statusLabel.Text = (ErrorMessages.SendingMifareConf);

                        // Rejected configuration data gets a fixed hint to check the settings;
                        // other errors show their own message.
                        if (ex is InvalidConfigurationDataException)
                            MessageBox.Show(ErrorMessages.CheckYourMifareConf, ErrorMessages.MifareConfNotAccepted);
                        else
                            MessageBox.Show(ex.Message, ErrorMessages.SendingMifareConf);

                        Enabled = true;
                    }
            );
        }

        internal MifareConfigurationNumber Configuration
        {
            get { return _configurationNumber; }
        }

        internal ConfigNumber ConfigNumber
        {
            get { return GetConfigNumber(); }
        }

        /// <summary>
        /// A one-to-one mapping between the two slot enums; a value outside First to Forth throws
        /// GenericException naming that value.
        /// </summary>
        private ConfigNumber GetConfigNumber()
        {
            switch (Configuration)
            {
                case MifareConfigurationNumber.First:
                    return ConfigNumber.First;
                case MifareConfigurationNumber.Second:
                    return ConfigNumber.Second;
                case MifareConfigurationNumber.Third:
                    return ConfigNumber.Third;
                case MifareConfigurationNumber.Forth:
                    return ConfigNumber.Forth;
                default:
                    throw new GenericException("No Configuration number defined for Mifare configuration: " + Configuration.ToString());
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Rensa alla resurser som används.
        /// </summary>
        /// <param name="disposing">sant om hanterade resurser ska kasseras; annars falskt.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when managed cleanup is requested and a container
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. rbTypeDMDes is assigned without this because it is static, and no radio
        /// button is checked here, which the slot constructor relies on to raise CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConfigName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.rbTypeMad = new System.Windows.Forms.RadioButton();
            rbTypeDMDes = new System.Windows.Forms.RadioButton();
            this.rbTypeSector = new System.Windows.Forms.RadioButton();
            this.rbTypeUid = new System.Windows.Forms.RadioButton();
            this.btnSendReg = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblMaxInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblConfigName
            // 
            this.lblConfigName.AutoSize = true;
            this.lblConfigName.Location = new System.Drawing.Point(129, 6);
            this.lblConfigName.Name = "lblConfigName";
            this.lblConfigName.Size = new System.Drawing.Size(100, 13);
            this.lblConfigName.TabIndex = 0;
            this.lblConfigName.Text = "Konfigurationsnamn";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(235, 3);
            this.tbName.MaxLength = 15;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(171, 20);
            this.tbName.TabIndex = 1;
            // 
            // rbTypeMad
            // 
            this.rbTypeMad.AutoSize = true;
            this.rbTypeMad.Location = new System.Drawing.Point(134, 32);
            this.rbTypeMad.Name = "rbTypeMad";
            this.rbTypeMad.Size = new System.Drawing.Size(49, 17);
            this.rbTypeMad.TabIndex = 4;
            this.rbTypeMad.Text = "MAD";
            this.rbTypeMad.UseVisualStyleBackColor = true;
            this.rbTypeMad.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
            // 
            // rbTypeDMDes
            // 
            rbTypeDMDes.Location = new System.Drawing.Point(189, 29);
            rbTypeDMDes.Name = "rbTypeDMDes";
            rbTypeDMDes.Size = new System.Drawing.Size(139, 24);
            rbTypeDMDes.TabIndex = 10;
            rbTypeDMDes.Text = "DOORMAN DESFire";
            rbTypeDMDes.UseVisualStyleBackColor = true;
            rbTypeDMDes.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
            // 
            // rbTypeSector
            // 
            this.rbTypeSector.AutoSize = true;
            this.rbTypeSector.Location = new System.Drawing.Point(78, 33);
            this.rbTypeSector.Name = "rbTypeSector";
            this.rbTypeSector.Size = new System.Drawing.Size(56, 17);
            this.rbTypeSector.TabIndex = 3;
            this.rbTypeSector.Text = "Sector";
            this.rbTypeSector.UseVisualStyleBackColor = true;
            this.rbTypeSector.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
            // 
            // rbTypeUid
            // 
            this.rbTypeUid.AutoSize = true;
            this.rbTypeUid.Location = new System.Drawing.Point(22, 33);
            this.rbTypeUid.Name = "rbTypeUid";
            this.rbTypeUid.Size = new System.Drawing.Size(44, 17);
            this.rbTypeUid.TabIndex = 2;
            this.rbTypeUid.Text = "UID";
            this.rbTypeUid.UseVisualStyleBackColor = true;
            this.rbTypeUid.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
            // 
            // btnSendReg
            // 
            this.btnSendReg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendReg.Location = new System.Drawing.Point(394, 266);
            this.btnSendReg.Name = "btnSendReg";
            this.btnSendReg.Size = new System.Drawing.Size(75, 20);
            this.btnSendReg.TabIndex = 6;
            this.btnSendReg.Text = "Sänd";
            this.btnSendReg.UseVisualStyleBackColor = true;
            this.btnSendReg.Click += new System.EventHandler(this.BtnSendReg_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(475, 265);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 57);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel2Collapsed
            // 
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(536, 203);
            this.splitContainer1.SplitterDistance = 219;
            this.splitContainer1.TabIndex = 5;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 291);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(560, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 8;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(66, 17);
            this.statusLabel.Text = "statusLabel";
            // 
            // lblMaxInfo
            // 
            this.lblMaxInfo.AutoSize = true;
            this.lblMaxInfo.Location = new System.Drawing.Point(412, 6);
            this.lblMaxInfo.Name = "lblMaxInfo";
            this.lblMaxInfo.Size = new System.Drawing.Size(78, 13);
            this.lblMaxInfo.TabIndex = 9;
            this.lblMaxInfo.Text = "Max 15 tecken";
            // 
            // MifareConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 313);
            this.Controls.Add(this.lblMaxInfo);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblConfigName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.rbTypeMad);
            this.Controls.Add(rbTypeDMDes);
            this.Controls.Add(this.rbTypeSector);
            this.Controls.Add(this.rbTypeUid);
            this.Controls.Add(this.btnSendReg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MifareConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MifareConfig";
            this.Load += new System.EventHandler(this.MifareConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private Label lblConfigName;
        /// <summary>
        /// Public, so code outside the form can read or change the name before Send copies it into
        /// the configuration.
        /// </summary>
        public TextBox tbName;
        private RadioButton rbTypeMad;
        private RadioButton rbTypeSector;
        private RadioButton rbTypeUid;
        private Button btnSendReg;
        private Button btnCancel;
        private SplitContainer splitContainer1;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private Label lblMaxInfo;
    }
}
