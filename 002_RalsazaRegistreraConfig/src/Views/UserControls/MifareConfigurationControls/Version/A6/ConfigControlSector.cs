/*
 * Edits a sector-type Mifare configuration. The setter copies an IMifareConfiguration into the key
 * control, the output-format toggle, the length, block and sector fields, and four data-block
 * tabs. The getter writes those controls back into the same object and returns it. Block data
 * moves one tab at a time through the paired helpers SetBlockData and ExtractBlockData. Because
 * setter and getter share the object in _configuration, reading the property after a set changes
 * the instance that was passed in. Switching to hex output hides the length and format options on
 * every block tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.A6
{
    internal class ConfigControlSector : MifareConfigurationBaseControl
    {
        /// <summary>
        /// Holds the object last passed to the setter, or the one the getter created when nothing
        /// was set; every later get reuses it.
        /// </summary>
        private IMifareConfiguration _configuration;
        /// <summary>
        /// Fixed at construction; it decides whether the format toggle is shown and whether hex
        /// output can ever be saved.
        /// </summary>
        private readonly bool _hexOutputSupported;

        private KeyControl keyControl;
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
        private DataField fieldBlock;
        private DataField fieldSector;
        private OutputFormatControl outputFormatControl1;
        private System.ComponentModel.IContainer components = null;

        public ConfigControlSector(bool hexOutputSupported)
        {
            InitializeComponent();
            LoadStrings();

            // Hides the format toggle on readers without hex support; the readonly flag is
            // assigned in the same statement.
            outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
            // Runs the handler once by hand so the block options match the toggle's initial state
            // before the handler is subscribed.
            OnOutputFormatChanged(outputFormatControl1, EventArgs.Empty);
            outputFormatControl1.ValueChanged += OnOutputFormatChanged;

            // These ranges are set after InitializeComponent, so they replace the designer's 0 to
            // 100 ranges: sector and block take 0 to 255, length 1 to 16.
            fieldSector.MinValue = 0;
            fieldSector.MaxValue = 255;

            fieldBlock.MinValue = 0;
            fieldBlock.MaxValue = 255;

            fieldLength.MinValue = 1;
            fieldLength.MaxValue = 16;
        }

        public override IMifareConfiguration MifareConfiguration
        {
            get { return GetMifareConfiguration(); }
            set
            {
                _configuration = value;

                fieldLength.Byte = value.OutputLength;
                // KeyA checks the key-A choice; any other KeyType leaves it unchecked, which the
                // getter reads back as KeyB.
                keyControl.KeyAChecked = (value.KeyType == KeyType.KeyA);
                keyControl.Bytes = value.Key.ByteArray;
                outputFormatControl1.Hex = value.HexadecimalOutput;
                fieldBlock.Byte = value.Block;
                fieldSector.Byte = value.Sector;
                SetBlockData(value.Block1, dataBlockControl1);
                SetBlockData(value.Block2, dataBlockControl2);
                SetBlockData(value.Block3, dataBlockControl3);
                SetBlockData(value.Block4, dataBlockControl4);
            }
        }

        /// <summary>
        /// Copies one tab's start, end, length and format into the block object in place, mirroring
        /// SetBlockData field for field.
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

        /// <summary>
        /// Writes every control back into _configuration in place and returns it; CType is forced
        /// to Sector whatever type the loaded object had.
        /// </summary>
        private IMifareConfiguration GetMifareConfiguration()
        {
            if (_configuration == null)
            {
                _configuration = new Ralsaza.RegistreraConfig.Version.A6.MifareConfiguration();
            }

            _configuration.CType = ConfigType.Sector;

            _configuration.OutputLength = fieldLength.Byte;
            // Hex output is saved only when the reader supports it, so the toggle of a reader
            // without it never turns it on.
            _configuration.HexadecimalOutput = _hexOutputSupported && outputFormatControl1.Hex;
            _configuration.KeyType = (keyControl.KeyAChecked ? KeyType.KeyA : KeyType.KeyB);

            var keyByteArray = keyControl.Bytes;
            // Key needs exactly Key.KeyLength bytes; when the control returns another count, the
            // exception is thrown after output length, hex and key type have already been written
            // into _configuration.
            if (keyByteArray.Length != Key.KeyLength)
            {
                throw new FormatException("KeyControl return key with wrong number of bytes.");
            }

            _configuration.Key = new Key(keyByteArray);
            _configuration.Block = fieldBlock.Byte;
            _configuration.Sector = fieldSector.Byte;
            ExtractBlockData(_configuration.Block1, dataBlockControl1);
            ExtractBlockData(_configuration.Block2, dataBlockControl2);
            ExtractBlockData(_configuration.Block3, dataBlockControl3);
            ExtractBlockData(_configuration.Block4, dataBlockControl4);

            return _configuration;
        }

        private void LoadStrings()
        {
            fieldLength.NameText = MifareConfigStrings.Length;
            fieldBlock.NameText = MifareConfigStrings.Block;
            fieldSector.NameText = MifareConfigStrings.Sector;

            // Replaces the designer's "Block n" captions with the localized part label plus a
            // 1-based number.
            tabPage1.Text = MifareConfigStrings.Part + " " + 1.ToString();
            tabPage2.Text = MifareConfigStrings.Part + " " + 2.ToString();
            tabPage3.Text = MifareConfigStrings.Part + " " + 3.ToString();
            tabPage4.Text = MifareConfigStrings.Part + " " + 4.ToString();
        }

        private void OnOutputFormatChanged(object sender, EventArgs e)
        {
            // Options show only when hex is off; hidden options keep their values, and
            // ExtractBlockData still saves them.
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

        /// <summary> 
        /// Rensa upp alla använda resurser.
        /// </summary>
        /// <param name="disposing">sant om hanterade resurser ska kasseras; annars falskt.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Komponentdesigner - genererad kod

        /// <summary> 
        /// Nödvändig metod för Designerstöd - ändra inte 
        /// innehållet i den här metoden med kodredigeraren.
        /// </summary>
        private void InitializeComponent()
        {
            this.keyControl = new Ralsaza.RegistreraConfig.Views.UserControls.KeyControl();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataBlockControl1 = new Ralsaza.RegistreraConfig.Views.UserControls.DataBlockControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataBlockControl2 = new Ralsaza.RegistreraConfig.Views.UserControls.DataBlockControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dataBlockControl3 = new Ralsaza.RegistreraConfig.Views.UserControls.DataBlockControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dataBlockControl4 = new Ralsaza.RegistreraConfig.Views.UserControls.DataBlockControl();
            this.fieldLength = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
            this.fieldBlock = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
            this.fieldSector = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
            this.outputFormatControl1 = new Ralsaza.RegistreraConfig.Views.UserControls.OutputFormatControl();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // keyControl
            // 
            this.keyControl.Bytes = new byte?[] {
        null,
        null,
        null,
        null,
        null,
        null};
            this.keyControl.KeyAChecked = true;
            this.keyControl.Location = new System.Drawing.Point(39, 69);
            this.keyControl.Name = "keyControl";
            this.keyControl.Size = new System.Drawing.Size(222, 80);
            this.keyControl.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(267, 50);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(266, 155);
            this.tabControl1.TabIndex = 4;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataBlockControl1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(258, 129);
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
            this.dataBlockControl1.Size = new System.Drawing.Size(252, 123);
            this.dataBlockControl1.Start = 1;
            this.dataBlockControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataBlockControl2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(258, 129);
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
            this.tabPage3.Size = new System.Drawing.Size(258, 129);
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
            this.tabPage4.Size = new System.Drawing.Size(258, 129);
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
            // fieldLength
            // 
            this.fieldLength.BackColor = System.Drawing.SystemColors.Control;
            this.fieldLength.Byte = ((byte)(0));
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
            // fieldBlock
            // 
            this.fieldBlock.BackColor = System.Drawing.SystemColors.Control;
            this.fieldBlock.Byte = ((byte)(0));
            this.fieldBlock.FormatHex = false;
            this.fieldBlock.Location = new System.Drawing.Point(0, 44);
            this.fieldBlock.Margin = new System.Windows.Forms.Padding(0);
            this.fieldBlock.MaxValue = 100;
            this.fieldBlock.MinValue = 0;
            this.fieldBlock.Name = "fieldBlock";
            this.fieldBlock.NameText = "Block";
            this.fieldBlock.Size = new System.Drawing.Size(222, 22);
            this.fieldBlock.TabIndex = 2;
            // 
            // fieldSector
            // 
            this.fieldSector.BackColor = System.Drawing.SystemColors.Control;
            this.fieldSector.Byte = ((byte)(0));
            this.fieldSector.FormatHex = false;
            this.fieldSector.Location = new System.Drawing.Point(0, 22);
            this.fieldSector.Margin = new System.Windows.Forms.Padding(0);
            this.fieldSector.MaxValue = 100;
            this.fieldSector.MinValue = 0;
            this.fieldSector.Name = "fieldSector";
            this.fieldSector.NameText = "Sektor";
            this.fieldSector.Size = new System.Drawing.Size(222, 22);
            this.fieldSector.TabIndex = 1;
            // 
            // outputFormatControl1
            // 
            this.outputFormatControl1.Hex = false;
            this.outputFormatControl1.Location = new System.Drawing.Point(267, 4);
            this.outputFormatControl1.Name = "outputFormatControl1";
            this.outputFormatControl1.Size = new System.Drawing.Size(168, 40);
            this.outputFormatControl1.TabIndex = 5;
            // 
            // ConfigControlSector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.outputFormatControl1);
            this.Controls.Add(this.fieldLength);
            this.Controls.Add(this.fieldBlock);
            this.Controls.Add(this.fieldSector);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.keyControl);
            this.Name = "ConfigControlSector";
            this.Size = new System.Drawing.Size(536, 207);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
