/*
 * Edits a Mifare configuration of type Mad: output length, application code, function cluster,
 * block, a read key with an A/B choice, a six-byte MAD key and four data-block tabs. The
 * MifareConfiguration setter copies a configuration object into these controls. The getter reads
 * every control back into that same object, and creates one only when none was set.
 * InitializeComponent must run before anything else in the constructor, because every later step
 * uses the controls it creates. A hex/char output switch, shown only when the reader supports hex,
 * hides the length and format options of the four data blocks while hex is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.A3;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.A3
{
    /// <summary>
    /// User control for Mifare config.
    /// </summary>
    internal class ConfigControlMad : MifareConfigurationBaseControl
    {
        /// <summary>
        /// Private _configuration reference.
        /// </summary>
        private MifareConfiguration _configuration = null;
        /// <summary>
        /// Fixed at construction. It decides whether the output switch is shown and whether the
        /// getter can ever store hex output as true.
        /// </summary>
        private readonly bool _hexOutputSupported;

        private KeyControl keyControl;
        private DataField fieldFuncCluster;
        private DataField fieldAppCode;
        private Label lblMadKey;
        private HexByteTextBoxes hbMadKey;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private DataBlockControl dataBlockControl1;
        private TabPage tabPage2;
        private DataBlockControl dataBlockControl2;
        private TabPage tabPage3;
        private DataBlockControl dataBlockControl3;
        private TabPage tabPage4;
        private DataBlockControl dataBlockControl4;
        private DataField fieldLength;
        private OutputFormatControl outputFormatControl1;
        private DataField fieldBlock;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructor

        /// <summary>
        /// Constructor for the Mifare config control.
        /// </summary>
        /// <param name="hexOutputSupported">Bool returning true or false depending on if reader supports hex output.</param>
        public ConfigControlMad(bool hexOutputSupported)
        {
            InitializeComponent();

            // Output format only supported by A3 reader
            outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
            // Called once by hand so the four data blocks match the switch's starting state before
            // the handler is attached; later changes reach the blocks through ValueChanged.
            OnOutputFormatChanged(outputFormatControl1, EventArgs.Empty);

            // Listen for changes in hex/char output formatting
            outputFormatControl1.ValueChanged += OnOutputFormatChanged;

            // Configure fields
            fieldFuncCluster.MinValue = 0;
            // These ranges replace the 0 to 100 set in InitializeComponent, so any full byte value
            // from 0 to 255 can be entered.
            fieldFuncCluster.MaxValue = 255;

            fieldAppCode.MinValue = 0;
            fieldAppCode.MaxValue = 255;
            // The application code and the function cluster are both shown in hex, while length
            // and block keep the decimal format set in InitializeComponent.
            fieldAppCode.FormatHex = true;

            fieldFuncCluster.FormatHex = true;

            // Output length is limited to 1 through 16.
            fieldLength.MinValue = 1;
            fieldLength.MaxValue = 16;

            fieldBlock.MinValue = 0;
            fieldBlock.MaxValue = 255;

            // Set text.
            LoadStrings();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Public property for Mifare Configuration.
        /// </summary>
        public override IMifareConfiguration MifareConfiguration
        {
            get
            {
                // The object is created only when no configuration has been set. Otherwise the
                // object passed to the setter is reused and changed in place, so whoever supplied
                // it sees every edit made here.
                if (_configuration == null) _configuration = new MifareConfiguration();

                // The type is forced to Mad on every read, whatever the stored configuration held
                // before.
                _configuration.CType = ConfigType.Mad;
                _configuration.OutputLength = fieldLength.Byte;
                // Hex output is stored as true only when the reader supports it. A Hex value loaded
                // into the control of a reader without it is written back as false.
                _configuration.HexadecimalOutput = _hexOutputSupported && outputFormatControl1.Hex ? true : false;  // Security check.
                
                _configuration.KeyType = keyControl.KeyAChecked ? KeyType.KeyA : KeyType.KeyB;
                // A new Key is built from the nullable bytes of the key boxes on each read; the
                // MAD key below is built the same way from its six boxes.
                _configuration.Key = new Key(keyControl.Bytes);
                
                _configuration.ApplicationCode = fieldAppCode.Byte;
                _configuration.FunctionCluster = fieldFuncCluster.Byte;
                _configuration.Block = fieldBlock.Byte;
                _configuration.MadKey = new Key(hbMadKey.Bytes);

                // ExtractBlockData fills the existing Block1 to Block4 objects rather than
                // replacing them, so these must already exist on the configuration.
                ExtractBlockData(_configuration.Block1, dataBlockControl1);
                ExtractBlockData(_configuration.Block2, dataBlockControl2);
                ExtractBlockData(_configuration.Block3, dataBlockControl3);
                ExtractBlockData(_configuration.Block4, dataBlockControl4);

                // After the first read or set, every call returns the same instance.
                return _configuration;
            }
            set
            {
                // The cast throws InvalidCastException for any other IMifareConfiguration
                // implementation. A null value passes the cast but then fails on the next line.
                _configuration = (MifareConfiguration)value;
                fieldLength.Byte = value.OutputLength;
                outputFormatControl1.Hex = value.HexadecimalOutput;

                // Any key type other than KeyA selects the B option.
                keyControl.KeyAChecked = value.KeyType == KeyType.KeyA;
                keyControl.Bytes = value.Key.ByteArray;
                fieldAppCode.Byte = value.ApplicationCode;
                fieldFuncCluster.Byte = value.FunctionCluster;
                fieldBlock.Byte = value.Block;
                hbMadKey.Bytes = value.MadKey.ByteArray;

                // Each Block1 to Block4 object must be non-null, since SetBlockData reads its
                // fields directly.
                SetBlockData(value.Block1, dataBlockControl1);
                SetBlockData(value.Block2, dataBlockControl2);
                SetBlockData(value.Block3, dataBlockControl3);
                SetBlockData(value.Block4, dataBlockControl4);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Method for getting data from control.
        /// </summary>
        /// <param name="block"></param>
        /// <param name="control"></param>
        private static void ExtractBlockData(DataBlock block, DataBlockControl control)
        {
            // Copies Start, End, Length and Format one by one into the given block, which keeps
            // its identity.
            block.Start = control.Start;
            block.End = control.End;
            block.Length = control.Length;
            block.Format = control.BlockFormat;
        }

        /// <summary>
        /// Method for setting data to control.
        /// </summary>
        /// <param name="block"></param>
        /// <param name="control"></param>
        private static void SetBlockData(DataBlock block, DataBlockControl control)
        {
            // The reverse of ExtractBlockData: loads a block's four settings into its tab's
            // control.
            control.Start = block.Start;
            control.End = block.End;
            control.Length = block.Length;
            control.BlockFormat = block.Format;
        }

        /// <summary>
        /// Method for updating strings.
        /// </summary>
        private void LoadStrings()
        {
            // Overwrites the fixed texts assigned in InitializeComponent with resource strings.
            fieldLength.NameText = MifareConfigStrings.Length;
            fieldAppCode.NameText = MifareConfigStrings.ApplicationCode;
            fieldFuncCluster.NameText = MifareConfigStrings.FunctionCluster;
            fieldBlock.NameText = MifareConfigStrings.Block;
            lblMadKey.Text = MifareConfigStrings.MadKey;

            // Each tab title becomes the Part string, a space and its number, so a Part text of
            // "X" gives "X 1" to "X 4". This replaces the "Block 1" to "Block 4" set in
            // InitializeComponent.
            tabPage1.Text = MifareConfigStrings.Part + " " + 1;
            tabPage2.Text = MifareConfigStrings.Part + " " + 2;
            tabPage3.Text = MifareConfigStrings.Part + " " + 3;
            tabPage4.Text = MifareConfigStrings.Part + " " + 4;
        }

        /// <summary>
        /// Method for changing format of data blocks when data format has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOutputFormatChanged(object sender, EventArgs e)
        {
            // Hex output hides both the length and the format option of every data block, and char
            // output shows them. For example, Hex true gives visible false on all four blocks.
            bool visible = !(outputFormatControl1.Hex);
            dataBlockControl1.LengthOptionVisible = visible;
            dataBlockControl1.FormatOptionVisible = visible;

            dataBlockControl2.LengthOptionVisible = visible;
            dataBlockControl2.FormatOptionVisible = visible;

            dataBlockControl3.LengthOptionVisible = visible;
            dataBlockControl3.FormatOptionVisible = visible;

            dataBlockControl4.LengthOptionVisible = visible;
            dataBlockControl4.FormatOptionVisible = visible;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is disposed here. Child controls are released by the
            // Control base class in base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMadKey = new Label();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.dataBlockControl1 = new DataBlockControl();
            this.tabPage2 = new TabPage();
            this.dataBlockControl2 = new DataBlockControl();
            this.tabPage3 = new TabPage();
            this.dataBlockControl3 = new DataBlockControl();
            this.tabPage4 = new TabPage();
            this.dataBlockControl4 = new DataBlockControl();
            this.hbMadKey = new HexByteTextBoxes();
            this.fieldFuncCluster = new DataField();
            this.fieldAppCode = new DataField();
            this.keyControl = new KeyControl();
            this.fieldLength = new DataField();
            this.outputFormatControl1 = new OutputFormatControl();
            this.fieldBlock = new DataField();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMadKey
            // 
            this.lblMadKey.AutoSize = true;
            this.lblMadKey.Location = new Point(15, 184);
            this.lblMadKey.Name = "lblMadKey";
            this.lblMadKey.Size = new Size(65, 13);
            this.lblMadKey.TabIndex = 4;
            this.lblMadKey.Text = "MAD nyckel";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new Point(270, 51);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(266, 149);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataBlockControl1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(258, 123);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Block 1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl1
            // 
            this.dataBlockControl1.Dock = DockStyle.Fill;
            this.dataBlockControl1.End = 1;
            this.dataBlockControl1.Length = 1;
            this.dataBlockControl1.Location = new Point(3, 3);
            this.dataBlockControl1.Name = "dataBlockControl1";
            this.dataBlockControl1.Size = new Size(252, 117);
            this.dataBlockControl1.Start = 1;
            this.dataBlockControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataBlockControl2);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(258, 123);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Block 2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl2
            // 
            this.dataBlockControl2.Dock = DockStyle.Fill;
            this.dataBlockControl2.End = 1;
            this.dataBlockControl2.Length = 1;
            this.dataBlockControl2.Location = new Point(3, 3);
            this.dataBlockControl2.Name = "dataBlockControl2";
            this.dataBlockControl2.Size = new Size(252, 117);
            this.dataBlockControl2.Start = 1;
            this.dataBlockControl2.TabIndex = 68;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dataBlockControl3);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(258, 123);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Block 3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl3
            // 
            this.dataBlockControl3.Dock = DockStyle.Fill;
            this.dataBlockControl3.End = 1;
            this.dataBlockControl3.Length = 1;
            this.dataBlockControl3.Location = new Point(3, 3);
            this.dataBlockControl3.Name = "dataBlockControl3";
            this.dataBlockControl3.Size = new Size(252, 117);
            this.dataBlockControl3.Start = 1;
            this.dataBlockControl3.TabIndex = 68;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dataBlockControl4);
            this.tabPage4.Location = new Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(258, 123);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Block 4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl4
            // 
            this.dataBlockControl4.Dock = DockStyle.Fill;
            this.dataBlockControl4.End = 1;
            this.dataBlockControl4.Length = 1;
            this.dataBlockControl4.Location = new Point(3, 3);
            this.dataBlockControl4.Name = "dataBlockControl4";
            this.dataBlockControl4.Size = new Size(252, 117);
            this.dataBlockControl4.Start = 1;
            this.dataBlockControl4.TabIndex = 68;
            // 
            // hbMadKey
            // 
            this.hbMadKey.Bytes = new byte?[] { 0, 0, 0, 0, 0, 0 };
            this.hbMadKey.Location = new Point(86, 177);
            this.hbMadKey.Name = "hbMadKey";
            this.hbMadKey.NumberOfBoxes = 6;
            this.hbMadKey.Size = new Size(175, 30);
            this.hbMadKey.TabIndex = 5;
            // 
            // fieldFuncCluster
            // 
            this.fieldFuncCluster.BackColor = SystemColors.Control;
            this.fieldFuncCluster.Byte = 0;
            this.fieldFuncCluster.FormatHex = false;
            this.fieldFuncCluster.Location = new Point(0, 44);
            this.fieldFuncCluster.Margin = new Padding(0);
            this.fieldFuncCluster.MaxValue = 100;
            this.fieldFuncCluster.MinValue = 0;
            this.fieldFuncCluster.Name = "fieldFuncCluster";
            this.fieldFuncCluster.NameText = "Funktionskluster";
            this.fieldFuncCluster.Size = new Size(222, 22);
            this.fieldFuncCluster.TabIndex = 2;
            // 
            // fieldAppCode
            // 
            this.fieldAppCode.BackColor = SystemColors.Control;
            this.fieldAppCode.Byte = 0;
            this.fieldAppCode.FormatHex = false;
            this.fieldAppCode.Location = new Point(0, 22);
            this.fieldAppCode.Margin = new Padding(0);
            this.fieldAppCode.MaxValue = 100;
            this.fieldAppCode.MinValue = 0;
            this.fieldAppCode.Name = "fieldAppCode";
            this.fieldAppCode.NameText = "Applikationskod";
            this.fieldAppCode.Size = new Size(222, 22);
            this.fieldAppCode.TabIndex = 1;
            // 
            // keyControl
            // 
            this.keyControl.Bytes = new byte?[] { null, 0, 0, 0, 0, 0 };
            this.keyControl.KeyAChecked = true;
            this.keyControl.Location = new Point(39, 91);
            this.keyControl.Name = "keyControl";
            this.keyControl.Size = new Size(222, 80);
            this.keyControl.TabIndex = 3;
            // 
            // fieldLength
            // 
            this.fieldLength.BackColor = SystemColors.Control;
            this.fieldLength.Byte = 0;
            this.fieldLength.FormatHex = false;
            this.fieldLength.Location = new Point(0, 0);
            this.fieldLength.Margin = new Padding(0);
            this.fieldLength.MaxValue = 100;
            this.fieldLength.MinValue = 0;
            this.fieldLength.Name = "fieldLength";
            this.fieldLength.NameText = "Längd";
            this.fieldLength.Size = new Size(222, 22);
            this.fieldLength.TabIndex = 0;
            // 
            // outputFormatControl1
            // 
            this.outputFormatControl1.Hex = false;
            this.outputFormatControl1.Location = new Point(270, 5);
            this.outputFormatControl1.Name = "outputFormatControl1";
            this.outputFormatControl1.Size = new Size(168, 40);
            this.outputFormatControl1.TabIndex = 7;
            // 
            // fieldBlock
            // 
            this.fieldBlock.BackColor = SystemColors.Control;
            this.fieldBlock.Byte = 0;
            this.fieldBlock.FormatHex = false;
            this.fieldBlock.Location = new Point(0, 66);
            this.fieldBlock.Margin = new Padding(0);
            this.fieldBlock.MaxValue = 100;
            this.fieldBlock.MinValue = 0;
            this.fieldBlock.Name = "fieldBlock";
            this.fieldBlock.NameText = "Block";
            this.fieldBlock.Size = new Size(222, 22);
            this.fieldBlock.TabIndex = 7;
            // 
            // ConfigControlMad
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.outputFormatControl1);
            this.Controls.Add(this.fieldBlock);
            this.Controls.Add(this.fieldLength);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblMadKey);
            this.Controls.Add(this.hbMadKey);
            this.Controls.Add(this.fieldFuncCluster);
            this.Controls.Add(this.fieldAppCode);
            this.Controls.Add(this.keyControl);
            this.Name = "ConfigControlMAD";
            this.Size = new Size(536, 203);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
