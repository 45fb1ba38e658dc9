/*
 * Hosts a dialog that edits and sends one Mifare configuration slot of a connected reader. The
 * constructor loads the slot's saved configuration through the configurator singleton and checks
 * the matching type radio button. That check builds the type-specific editor control, which then
 * receives the configuration. Switching type replaces the editor and carries the same
 * configuration object across. Send copies the name box into the editor's configuration and hands
 * it to the configurator; the dialog closes with OK on success, or shows an error and re-enables
 * the form on failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.A3;
using ConfigType = Ralsaza.RegistreraConfig.Protocol.ConfigType;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.A3;
using Ralsaza.RegistreraConfig.Exceptions;

namespace Ralsaza.RegistreraConfig.Views.Forms.A3
{
    internal class MifareConfig : Form
    {
        private readonly ExceptionSwallower _swallower;
        /// <summary>
        /// Slot this dialog edits; it picks the configuration to load, the slot to send to, and the
        /// value mapped by ConfigNumber.
        /// </summary>
        private readonly MifareConfigurationNumber _configurationNumber;
        /// <summary>
        /// Editor for the selected card type, docked in the left panel of splitContainer1; it is
        /// null only until the constructor's type switch checks a radio button.
        /// </summary>
        private MifareConfigurationBaseControl _currentControl;

        private System.Windows.Forms.Label lblConfigName;
        public System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.RadioButton rbTypeMad;
        private System.Windows.Forms.RadioButton rbTypeSector;
        private System.Windows.Forms.RadioButton rbTypeUid;
        private System.Windows.Forms.Button btnSendReg;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.Label lblMaxInfo;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order matters here. Checking a type button raises RbType_CheckedChanged, which
        /// creates _currentControl, so the configuration can only be assigned after the switch.
        /// </summary>
        public MifareConfig(RegistreraConfiguratorA3 configurator ,MifareConfigurationNumber configurationNumber)
        {
            _configurationNumber = configurationNumber;
            InitializeComponent();
            this.LoadStrings();
            // The title appends a name built from the passed configurator and slot, while the
            // configuration itself is read from the configurator singleton below.
            Text = MifareConfigStrings.Title + " " + new MifareConfigurationNameCreator().CreateName(configurator, configurationNumber);
            Icon = Properties.Resources.RegistreraIcon;

            // A slot with no saved configuration yields null, so a fresh MifareConfiguration is
            // used instead and the name box and type switch have an object to read.
            var config = ((RegistreraConfiguratorA3)RegistreraConfiguratorA3.GetInstance(false)).GetMifareConfiguration(configurationNumber);
            if (config == null)
            {
                config = new MifareConfiguration();
            }
            tbName.Text = config.Name;

            // Any unknown type falls back to UID, so exactly one button is checked and
            // _currentControl is never null at the assignment below.
            switch (config.CType)
            {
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

            _currentControl.MifareConfiguration = config;
            _swallower = new ExceptionSwallower(this);
	    }

        internal MifareConfigurationNumber Configuration
        {
            get
            {
                return _configurationNumber;
            }
        }

        /// <summary>
        /// Throws GenericException for any slot other than First, Second or Third, since it maps
        /// through GetConfigNumber.
        /// </summary>
        internal ConfigNumber ConfigNumber
        {
            get
            {
                return GetConfigNumber();
            }
        }

        #region Private Methods

        /// <summary>
        /// Replaces the designer's fixed texts with resource strings; the status label starts empty
        /// so only send progress or errors show there.
        /// </summary>
        private void LoadStrings()
        {
            this.lblConfigName.Text = MifareConfigStrings.Name;
            this.rbTypeMad.Text = MifareConfigStrings.Mad;
            this.rbTypeSector.Text = MifareConfigStrings.Sector;
            this.rbTypeUid.Text = MifareConfigStrings.Uid;
            this.btnSendReg.Text = MifareConfigStrings.Send;
            this.btnCancel.Text = MifareConfigStrings.Cancel;
            statusLabel.Text = String.Empty;
            lblMaxInfo.Text = MifareConfigStrings.MaxNameLengthInfoLegacy;
        }

        /// <summary>
        /// Shared by all three type buttons. Checking one raises CheckedChanged on both the newly
        /// checked and the unchecked button, so events for unchecked buttons are ignored. The type
        /// test on _currentControl keeps the editor, and any edits in it, when the button for the
        /// type already shown is checked again.
        /// </summary>
        private void RbType_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;

            if (radioButton == null || !radioButton.Checked)
            {
                return;
            }

            // Editors show used keys when the reported reader version compares at or after "A1";
            // the same flag is passed to whichever editor is built.
            bool showUsedKeys = RegistreraConfiguratorA3.GetInstance(false).RegistreraVersion.CompareTo("A1") >= 0;
            if (radioButton == rbTypeUid && (_currentControl == null || _currentControl.GetType() != typeof(ConfigControlUid)))
            {
                SetCurrentControl(new ConfigControlUid(showUsedKeys));
            }
            else if (radioButton == rbTypeSector && (_currentControl == null || _currentControl.GetType() != typeof(ConfigControlSector)))
            {
                SetCurrentControl(new ConfigControlSector(showUsedKeys));
            }
            else if (radioButton == rbTypeMad && (_currentControl == null || _currentControl.GetType() != typeof(ConfigControlMad)))
            {
                SetCurrentControl(new ConfigControlMad(showUsedKeys));
            }
        }

        /// <summary>
        /// Removes and disposes the previous editor before docking the new one, but reads its
        /// configuration object first and hands it to the new editor, so changing type keeps the
        /// same object. On the first call from the constructor there is no previous editor, nothing
        /// is carried, and the constructor assigns the loaded configuration afterwards.
        /// </summary>
        private void SetCurrentControl(MifareConfigurationBaseControl newControl)
        {
            MifareConfiguration localCopy = null;
            
            if (_currentControl != null)
            {
                localCopy = (MifareConfiguration)_currentControl.MifareConfiguration;
                splitContainer1.Panel1.Controls.Remove(_currentControl);
                _currentControl.Dispose();
            }

            splitContainer1.Panel1.Controls.Add(newControl);
            newControl.Dock = DockStyle.Fill;
            _currentControl =  newControl;

            if (localCopy != null)
            {
                // Use the same configuration
                _currentControl.MifareConfiguration = localCopy;
            }
        }

        /// <summary>
        /// The name is written into the active editor's configuration object just before sending,
        /// so the text box value replaces any name the object held.
        /// </summary>
        private void BtnSendReg_Click(object sender, EventArgs e)
        {
            var config = (MifareConfiguration)_currentControl.MifareConfiguration;
            config.Name = tbName.Text;

            Enabled = false; // If call doesn't finish we won't be able to exit!
            statusLabel.Text = StatusMessages.SendingMifareConfiguration;
            ((RegistreraConfiguratorA3)RegistreraConfiguratorA3.GetInstance(false)).SendMifareConfiguration(_configurationNumber, config,
                ()=>
                {
                    // OK
                    DialogResult = DialogResult.OK;
                    // Closing with OK lets the caller tell a sent configuration apart from Cancel,
                    // whose button carries DialogResult.Cancel.
                    Close();
                },
                (ex)=>
                {
                    // Fail
                    statusLabel.Text = ErrorMessages.SendingMifareConf;

                    // An InvalidConfigurationDataException gets a fixed check-your-configuration
                    // message; any other failure shows its own message text.
                    if(ex is InvalidConfigurationDataException)
                    {
                        MessageBox.Show(ErrorMessages.CheckYourMifareConf, ErrorMessages.MifareConfNotAccepted);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, ErrorMessages.SendingMifareConf);
                    }
                    Enabled = true; // Renew!
                });
        }

        /// <summary>
        /// Maps the Mifare slot onto the general ConfigNumber by name: First, Second and Third map
        /// to their namesakes, and any other value throws with the slot name in the message.
        /// </summary>
        private ConfigNumber GetConfigNumber()
        {
            if (Configuration == MifareConfigurationNumber.First)
            {
                return ConfigNumber.First;
            }

            if (Configuration == MifareConfigurationNumber.Second)
            {
                return ConfigNumber.Second;
            }

            if (Configuration == MifareConfigurationNumber.Third)
            {
                return ConfigNumber.Third;
            }

            throw new GenericException("No Configuration number defined for Mifare configuration: " + Configuration.ToString());
        }

        private void rbTypeDMDes_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConfigName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.rbTypeMad = new System.Windows.Forms.RadioButton();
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
            this.lblConfigName.Location = new System.Drawing.Point(172, 7);
            this.lblConfigName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblConfigName.Name = "lblConfigName";
            this.lblConfigName.Size = new System.Drawing.Size(124, 16);
            this.lblConfigName.TabIndex = 0;
            this.lblConfigName.Text = "Konfigurationsnamn";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(313, 4);
            this.tbName.Margin = new System.Windows.Forms.Padding(4);
            this.tbName.MaxLength = 15;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(227, 22);
            this.tbName.TabIndex = 1;
            // 
            // rbTypeMad
            // 
            this.rbTypeMad.AutoSize = true;
            this.rbTypeMad.Location = new System.Drawing.Point(163, 42);
            this.rbTypeMad.Margin = new System.Windows.Forms.Padding(4);
            this.rbTypeMad.Name = "rbTypeMad";
            this.rbTypeMad.Size = new System.Drawing.Size(58, 20);
            this.rbTypeMad.TabIndex = 4;
            this.rbTypeMad.Text = "MAD";
            this.rbTypeMad.UseVisualStyleBackColor = true;
            this.rbTypeMad.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
            // 
            // rbTypeSector
            // 
            this.rbTypeSector.AutoSize = true;
            this.rbTypeSector.Location = new System.Drawing.Point(88, 41);
            this.rbTypeSector.Margin = new System.Windows.Forms.Padding(4);
            this.rbTypeSector.Name = "rbTypeSector";
            this.rbTypeSector.Size = new System.Drawing.Size(67, 20);
            this.rbTypeSector.TabIndex = 3;
            this.rbTypeSector.Text = "Sector";
            this.rbTypeSector.UseVisualStyleBackColor = true;
            this.rbTypeSector.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
            // 
            // rbTypeUid
            // 
            this.rbTypeUid.AutoSize = true;
            this.rbTypeUid.Location = new System.Drawing.Point(29, 41);
            this.rbTypeUid.Margin = new System.Windows.Forms.Padding(4);
            this.rbTypeUid.Name = "rbTypeUid";
            this.rbTypeUid.Size = new System.Drawing.Size(51, 20);
            this.rbTypeUid.TabIndex = 2;
            this.rbTypeUid.Text = "UID";
            this.rbTypeUid.UseVisualStyleBackColor = true;
            this.rbTypeUid.CheckedChanged += new System.EventHandler(this.RbType_CheckedChanged);
            // 
            // btnSendReg
            // 
            this.btnSendReg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendReg.Location = new System.Drawing.Point(525, 327);
            this.btnSendReg.Margin = new System.Windows.Forms.Padding(4);
            this.btnSendReg.Name = "btnSendReg";
            this.btnSendReg.Size = new System.Drawing.Size(100, 25);
            this.btnSendReg.TabIndex = 6;
            this.btnSendReg.Text = "Sänd";
            this.btnSendReg.UseVisualStyleBackColor = true;
            this.btnSendReg.Click += new System.EventHandler(this.BtnSendReg_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(633, 326);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(16, 70);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(715, 250);
            this.splitContainer1.SplitterDistance = 219;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 5;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 359);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip.Size = new System.Drawing.Size(747, 26);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 8;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(83, 20);
            this.statusLabel.Text = "statusLabel";
            // 
            // lblMaxInfo
            // 
            this.lblMaxInfo.AutoSize = true;
            this.lblMaxInfo.Location = new System.Drawing.Point(549, 7);
            this.lblMaxInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMaxInfo.Name = "lblMaxInfo";
            this.lblMaxInfo.Size = new System.Drawing.Size(92, 16);
            this.lblMaxInfo.TabIndex = 9;
            this.lblMaxInfo.Text = "Max 10 tecken";
            // 
            // MifareConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(747, 385);
            this.Controls.Add(this.lblMaxInfo);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblConfigName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.rbTypeMad);
            this.Controls.Add(this.rbTypeSector);
            this.Controls.Add(this.rbTypeUid);
            this.Controls.Add(this.btnSendReg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MifareConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MifareConfig";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
