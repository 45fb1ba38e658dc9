/*
 * A WinForms control for editing a UID-type Mifare configuration: reversed byte order, output
 * length, hex output and a full-id flag. The getter writes the control values into a stored
 * configuration, creating one on first use, and returns it. The setter stores the given object and
 * copies its values into the controls. Checking the full-id box disables the length field through
 * its CheckedChanged handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.B1;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.B1
{
    internal class ConfigControlUid : MifareConfigurationBaseControl
    {
        /// <summary>
        /// Typed as the interface, so the setter accepts any implementation without a cast.
        /// </summary>
        private IMifareConfiguration _configuration;
        private readonly bool _hexOutputSupported;
        private CheckBox cbReversed;
        private DataField fieldLength;
        private OutputFormatControl outputFormatControl1;
        private CheckBox cbFullId;

        #region Windows Form Designer generated code

        public ConfigControlUid(bool hexOutputSupported)
        {
            // InitializeComponent also wires CbFullId_CheckedChanged, so the length field follows
            // the checkbox from the start.
            InitializeComponent();
            LoadStrings();
            // An unsupported format also forces decimal output, since the getter only reports
            // hex when it is supported.
            outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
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
            this.cbReversed = new System.Windows.Forms.CheckBox();
            this.fieldLength = new DataField();
            this.outputFormatControl1 = new OutputFormatControl();
            this.cbFullId = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cbReversed
            // 
            this.cbReversed.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbReversed.Location = new System.Drawing.Point(3, 53);
            this.cbReversed.Name = "cbReversed";
            this.cbReversed.Size = new System.Drawing.Size(104, 17);
            this.cbReversed.TabIndex = 1;
            this.cbReversed.Text = "Omvänd ordning";
            this.cbReversed.UseVisualStyleBackColor = true;
            // 
            // fieldLength
            // 
            this.fieldLength.BackColor = System.Drawing.SystemColors.Control;
            this.fieldLength.Byte = 1;
            this.fieldLength.FormatHex = false;
            this.fieldLength.Location = new System.Drawing.Point(0, 24);
            this.fieldLength.Margin = new System.Windows.Forms.Padding(0);
            this.fieldLength.MaxValue = 16;
            this.fieldLength.MinValue = 1;
            this.fieldLength.Name = "fieldLength";
            this.fieldLength.NameText = "Längd";
            this.fieldLength.Size = new System.Drawing.Size(137, 22);
            this.fieldLength.TabIndex = 0;
            // 
            // outputFormatControl1
            // 
            this.outputFormatControl1.Hex = false;
            this.outputFormatControl1.Location = new System.Drawing.Point(3, 76);
            this.outputFormatControl1.Name = "outputFormatControl1";
            this.outputFormatControl1.Size = new System.Drawing.Size(168, 40);
            this.outputFormatControl1.TabIndex = 2;
            // 
            // cbFullId
            // 
            this.cbFullId.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbFullId.Location = new System.Drawing.Point(3, 3);
            this.cbFullId.Name = "cbFullId";
            this.cbFullId.Size = new System.Drawing.Size(104, 17);
            this.cbFullId.TabIndex = 11;
            this.cbFullId.Text = "FullId";
            this.cbFullId.UseVisualStyleBackColor = true;
            this.cbFullId.CheckedChanged += new System.EventHandler(this.CbFullId_CheckedChanged);
            // 
            // ConfigControlUid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbFullId);
            this.Controls.Add(this.outputFormatControl1);
            this.Controls.Add(this.fieldLength);
            this.Controls.Add(this.cbReversed);
            this.Name = "ConfigControlUid";
            this.Size = new System.Drawing.Size(536, 203);
            this.ResumeLayout(false);
        }

        #endregion

        public override IMifareConfiguration MifareConfiguration
        {
            get
            {
                if (_configuration == null)
                {
                    _configuration = new MifareConfiguration();
                }
                _configuration.CType = ConfigType.UId;
                _configuration.ReversedOrder = cbReversed.Checked;
                _configuration.HexadecimalOutput = _hexOutputSupported && outputFormatControl1.Hex;
                _configuration.OutputLength = fieldLength.Byte;
                // FullId is kept as a byte flag: 1 when checked, 0 otherwise.
                _configuration.FullId = cbFullId.Checked ? (byte) 1 : (byte) 0;
                return _configuration;
            }
            set
            {
                _configuration = value;
                cbReversed.Checked = value.ReversedOrder;
                fieldLength.Byte = value.OutputLength;
                outputFormatControl1.Hex = value.HexadecimalOutput;
                // Only the value 1 counts as checked, so any other stored value shows unchecked.
                // Changing Checked here raises CheckedChanged, which re-enables or disables the
                // length field.
                cbFullId.Checked = _configuration.FullId == 1;
            }
        }


        /// <summary>
        /// While the full ID is selected the length cannot be edited, but its value is still
        /// written to OutputLength by the getter.
        /// </summary>
        private void CbFullId_CheckedChanged(object sender, EventArgs e)
        {
            fieldLength.Enabled = !cbFullId.Checked;
        }


        /// <summary>
        /// Only the length caption and the reversed-order text are localized; the full-id checkbox
        /// keeps its designer text.
        /// </summary>
        private void LoadStrings()
        {
            fieldLength.NameText = MifareConfigStrings.Length;
            cbReversed.Text = MifareConfigStrings.ReversedOrder;
        }
    }
}
