/*
 * A WinForms control for editing a MAD-type Mifare configuration. It covers output length, key
 * type and key, application code, function cluster, block number, a separate MAD key, and four
 * data blocks, each shown on its own tab. The MifareConfiguration setter keeps the object it is
 * given and copies its values into the controls. The getter writes the current control values back
 * into that same object, creating one if none was set, and returns it. Turning hex output on hides
 * the length and format options of all four block editors.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.A6;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.A6
{
    internal class ConfigControlMad : MifareConfigurationBaseControl
    {
        private MifareConfiguration _configuration;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// InitializeComponent must run first because it creates every child control. The handler
        /// is called once before it is subscribed, so the block editors start out matching the
        /// designer's initial Hex value of false. The ranges set afterwards replace the designer's
        /// 0 to 100 limits.
        /// </summary>
        public ConfigControlMad(bool hexOutputSupported)
        {
            InitializeComponent();
            // The format selector is hidden when hex is unsupported. Its Hex value can still be
            // set by the setter, which is why the getter masks it.
            outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
            OnOutputFormatChanged(outputFormatControl1, EventArgs.Empty);
            outputFormatControl1.ValueChanged += OnOutputFormatChanged;

            // specify max and min values for all fields
            fieldFuncCluster.MinValue = 0;
            fieldFuncCluster.MaxValue = byte.MaxValue;
            fieldAppCode.MinValue = 0;
            fieldAppCode.MaxValue = byte.MaxValue;
            fieldAppCode.FormatHex = true;
            fieldFuncCluster.FormatHex = true;
            
            // The length is limited to 1 to 16, while the other byte fields accept the full 0 to
            // 255.
            fieldLength.MinValue = 1;
            fieldLength.MaxValue = 16;
            fieldBlock.MinValue = 0;
            fieldBlock.MaxValue = byte.MaxValue;

            // This replaces the designer's fixed captions with resource strings, so it must run
            // after InitializeComponent.
            LoadStrings();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMadKey = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataBlockControl1 = new DataBlockControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataBlockControl2 = new DataBlockControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dataBlockControl3 = new DataBlockControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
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
            this.lblMadKey.Location = new System.Drawing.Point(15, 184);
            this.lblMadKey.Name = "lblMadKey";
            this.lblMadKey.Size = new System.Drawing.Size(65, 13);
            this.lblMadKey.TabIndex = 4;
            this.lblMadKey.Text = "MAD nyckel";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(270, 51);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(266, 149);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataBlockControl1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(258, 123);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Block 1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl1
            // 
            this.dataBlockControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataBlockControl1.End = 1;
            this.dataBlockControl1.Length = 1;
            this.dataBlockControl1.Location = new System.Drawing.Point(3, 3);
            this.dataBlockControl1.Name = "dataBlockControl1";
            this.dataBlockControl1.Size = new System.Drawing.Size(252, 117);
            this.dataBlockControl1.Start = 1;
            this.dataBlockControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataBlockControl2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(258, 123);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Block 2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl2
            // 
            this.dataBlockControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataBlockControl2.End = 1;
            this.dataBlockControl2.Length = 1;
            this.dataBlockControl2.Location = new System.Drawing.Point(3, 3);
            this.dataBlockControl2.Name = "dataBlockControl2";
            this.dataBlockControl2.Size = new System.Drawing.Size(252, 117);
            this.dataBlockControl2.Start = 1;
            this.dataBlockControl2.TabIndex = 68;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dataBlockControl3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(258, 123);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Block 3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl3
            // 
            this.dataBlockControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataBlockControl3.End = 1;
            this.dataBlockControl3.Length = 1;
            this.dataBlockControl3.Location = new System.Drawing.Point(3, 3);
            this.dataBlockControl3.Name = "dataBlockControl3";
            this.dataBlockControl3.Size = new System.Drawing.Size(252, 117);
            this.dataBlockControl3.Start = 1;
            this.dataBlockControl3.TabIndex = 68;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dataBlockControl4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(258, 123);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Block 4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // dataBlockControl4
            // 
            this.dataBlockControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataBlockControl4.End = 1;
            this.dataBlockControl4.Length = 1;
            this.dataBlockControl4.Location = new System.Drawing.Point(3, 3);
            this.dataBlockControl4.Name = "dataBlockControl4";
            this.dataBlockControl4.Size = new System.Drawing.Size(252, 117);
            this.dataBlockControl4.Start = 1;
            this.dataBlockControl4.TabIndex = 68;
            // 
            // hbMadKey
            // 
            this.hbMadKey.Bytes = new byte?[] {
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0))))};
            this.hbMadKey.Location = new System.Drawing.Point(86, 177);
            this.hbMadKey.Name = "hbMadKey";
            this.hbMadKey.NumberOfBoxes = 6;
            this.hbMadKey.Size = new System.Drawing.Size(175, 30);
            this.hbMadKey.TabIndex = 5;
            // 
            // fieldFuncCluster
            // 
            this.fieldFuncCluster.BackColor = System.Drawing.SystemColors.Control;
            this.fieldFuncCluster.Byte = 0;
            this.fieldFuncCluster.FormatHex = false;
            this.fieldFuncCluster.Location = new System.Drawing.Point(0, 44);
            this.fieldFuncCluster.Margin = new System.Windows.Forms.Padding(0);
            this.fieldFuncCluster.MaxValue = 100;
            this.fieldFuncCluster.MinValue = 0;
            this.fieldFuncCluster.Name = "fieldFuncCluster";
            this.fieldFuncCluster.NameText = "Funktionskluster";
            this.fieldFuncCluster.Size = new System.Drawing.Size(222, 22);
            this.fieldFuncCluster.TabIndex = 2;
            // 
            // fieldAppCode
            // 
            this.fieldAppCode.BackColor = System.Drawing.SystemColors.Control;
            this.fieldAppCode.Byte = 0;
            this.fieldAppCode.FormatHex = false;
            this.fieldAppCode.Location = new System.Drawing.Point(0, 22);
            this.fieldAppCode.Margin = new System.Windows.Forms.Padding(0);
            this.fieldAppCode.MaxValue = 100;
            this.fieldAppCode.MinValue = 0;
            this.fieldAppCode.Name = "fieldAppCode";
            this.fieldAppCode.NameText = "Applikationskod";
            this.fieldAppCode.Size = new System.Drawing.Size(222, 22);
            this.fieldAppCode.TabIndex = 1;
            // 
            // keyControl
            // 
            this.keyControl.Bytes = new byte?[] {
        ((byte?)(null)),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0)))),
        ((byte?)(((byte)(0))))};
            this.keyControl.KeyAChecked = true;
            this.keyControl.Location = new System.Drawing.Point(39, 91);
            this.keyControl.Name = "keyControl";
            this.keyControl.Size = new System.Drawing.Size(222, 80);
            this.keyControl.TabIndex = 3;
            // 
            // fieldLength
            // 
            this.fieldLength.BackColor = System.Drawing.SystemColors.Control;
            this.fieldLength.Byte = 0;
            this.fieldLength.FormatHex = false;
            this.fieldLength.Location = new System.Drawing.Point(0, 0);
            this.fieldLength.Margin = new System.Windows.Forms.Padding(0);
            this.fieldLength.MaxValue = 100;
            this.fieldLength.MinValue = 0;
            this.fieldLength.Name = "fieldLength";
            this.fieldLength.NameText = "Längd";
            this.fieldLength.Size = new System.Drawing.Size(222, 22);
            this.fieldLength.TabIndex = 0;
            // 
            // outputFormatControl1
            // 
            this.outputFormatControl1.Hex = false;
            this.outputFormatControl1.Location = new System.Drawing.Point(270, 5);
            this.outputFormatControl1.Name = "outputFormatControl1";
            this.outputFormatControl1.Size = new System.Drawing.Size(168, 40);
            this.outputFormatControl1.TabIndex = 7;
            // 
            // fieldBlock
            // 
            this.fieldBlock.BackColor = System.Drawing.SystemColors.Control;
            this.fieldBlock.Byte = 0;
            this.fieldBlock.FormatHex = false;
            this.fieldBlock.Location = new System.Drawing.Point(0, 66);
            this.fieldBlock.Margin = new System.Windows.Forms.Padding(0);
            this.fieldBlock.MaxValue = 100;
            this.fieldBlock.MinValue = 0;
            this.fieldBlock.Name = "fieldBlock";
            this.fieldBlock.NameText = "Block";
            this.fieldBlock.Size = new System.Drawing.Size(222, 22);
            this.fieldBlock.TabIndex = 7;
            // 
            // ConfigControlMAD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
            this.Size = new System.Drawing.Size(536, 203);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public override IMifareConfiguration MifareConfiguration
        {
            get
            {
                // The object is created lazily, so reading the property before any set still
                // returns a MAD configuration built from the control defaults.
                if (_configuration == null)
                {
                    _configuration = new MifareConfiguration();
                }
                _configuration.CType = ConfigType.Mad;
                _configuration.OutputLength = fieldLength.Byte;
                // A hex choice only counts when the constructor enabled it. With
                // hexOutputSupported false, a stored true still yields decimal output.
                _configuration.HexadecimalOutput = (_hexOutputSupported && outputFormatControl1.Hex);
                _configuration.KeyType = keyControl.KeyAChecked ? KeyType.KeyA : KeyType.KeyB;
                // A new Key is built from the current key bytes on every read rather than changing
                // the existing one.
                _configuration.Key = new Key(keyControl.Bytes);
                _configuration.ApplicationCode = fieldAppCode.Byte;
                _configuration.FunctionCluster = fieldFuncCluster.Byte;
                _configuration.Block = fieldBlock.Byte;
                _configuration.MadKey = new Key(hbMadKey.Bytes);

                // ExtractBlockData writes into the Block1 to Block4 objects the configuration
                // already holds, so those objects must exist.
                ExtractBlockData(_configuration.Block1, dataBlockControl1);
                ExtractBlockData(_configuration.Block2, dataBlockControl2);
                ExtractBlockData(_configuration.Block3, dataBlockControl3);
                ExtractBlockData(_configuration.Block4, dataBlockControl4);
                
                return _configuration;
            }

            set
            {
                // The value must be the A6 MifareConfiguration type, because any other
                // IMifareConfiguration implementation makes this cast throw. The instance is kept
                // so later reads update and return it.
                _configuration = (MifareConfiguration)value;
                fieldLength.Byte = value.OutputLength;
                outputFormatControl1.Hex = value.HexadecimalOutput;
                keyControl.KeyAChecked = (value.KeyType == KeyType.KeyA);
                keyControl.Bytes = value.Key.ByteArray;
                fieldAppCode.Byte = value.ApplicationCode;
                fieldFuncCluster.Byte = value.FunctionCluster;
                fieldBlock.Byte = value.Block;
                hbMadKey.Bytes = value.MadKey.ByteArray;
                SetBlockData(value.Block1, dataBlockControl1);
                SetBlockData(value.Block2, dataBlockControl2);
                SetBlockData(value.Block3, dataBlockControl3);
                SetBlockData(value.Block4, dataBlockControl4);
            }
        }

        /// <summary>
        /// Copies Start, End, Length and format from an editor into an existing block. SetBlockData
        /// is the exact reverse, so a set followed by a get round-trips all four values.
        /// </summary>
        private static void ExtractBlockData(DataBlock block, DataBlockControl control)
        {
            block.Start = control.Start;
            block.End = control.End;
            block.Length = control.Length;
            block.Format = control.BlockFormat;
        }

        private static void SetBlockData(DataBlock block, DataBlockControl control)
        {
            control.Start = block.Start;
            control.End = block.End;
            control.Length = block.Length;
            control.BlockFormat = block.Format;
        }

        private void LoadStrings()
        {
            fieldLength.NameText = MifareConfigStrings.Length;
            fieldAppCode.NameText = MifareConfigStrings.ApplicationCode;
            fieldFuncCluster.NameText = MifareConfigStrings.FunctionCluster;
            fieldBlock.NameText = MifareConfigStrings.Block;
            lblMadKey.Text = MifareConfigStrings.MadKey;
            // The tab caption is the resource string, a space and the block index, for example the
            // string followed by " 1" for the first tab.
            tabPage1.Text = MifareConfigStrings.Part + " " + 1;
            tabPage2.Text = MifareConfigStrings.Part + " " + 2;
            tabPage3.Text = MifareConfigStrings.Part + " " + 3;
            tabPage4.Text = MifareConfigStrings.Part + " " + 4;
        }

        /// <summary>
        /// Shared by the constructor and the ValueChanged event. When Hex is true, all four editors
        /// hide both options; when false, they show them.
        /// </summary>
        private void OnOutputFormatChanged(object sender, EventArgs e)
        {
            // hide format and length options for data blocks if hex output is shown
            bool showOptions = !outputFormatControl1.Hex;
            dataBlockControl1.LengthOptionVisible = showOptions;
            dataBlockControl1.FormatOptionVisible = showOptions;
            dataBlockControl2.LengthOptionVisible = showOptions;
            dataBlockControl2.FormatOptionVisible = showOptions;
            dataBlockControl3.LengthOptionVisible = showOptions;
            dataBlockControl3.FormatOptionVisible = showOptions;
            dataBlockControl4.LengthOptionVisible = showOptions;
            dataBlockControl4.FormatOptionVisible = showOptions;
        }
    }
}
