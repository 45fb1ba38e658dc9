/*
 * Edits a UID-type Mifare configuration through a full-ID checkbox, a reversed-order checkbox, an
 * output length field and a hex toggle. The setter stores the given object and loads the controls
 * from it. The getter writes the controls back into that same object and returns it, creating an
 * A6 configuration when none was set. Ticking full ID disables the length field, but its value is
 * still saved.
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
    internal class ConfigControlUid : MifareConfigurationBaseControl
    {
        private IMifareConfiguration _configuration;
        private readonly bool _hexOutputSupported;

        private System.Windows.Forms.CheckBox cbReversed;
        private DataField fieldLength;
        private OutputFormatControl outputFormatControl1;
        private CheckBox cbFullId;
        private System.ComponentModel.IContainer components = null;

        public ConfigControlUid(bool hexOutputSupported)
        {
            InitializeComponent();
            LoadStrings();
            // Shows the hex toggle only for readers that support it; the readonly flag is assigned
            // in the same statement.
            outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
        }

        public override IMifareConfiguration MifareConfiguration
        {
            get
            {
                if (_configuration == null)
                {
                    _configuration = new Ralsaza.RegistreraConfig.Version.A6.MifareConfiguration();
                }

                // CType is forced to UId on every read, replacing whatever type the stored object
                // carried.
                _configuration.CType = ConfigType.UId;
                _configuration.ReversedOrder = cbReversed.Checked;
                // Hex is saved only when the reader supports it.
                _configuration.HexadecimalOutput = _hexOutputSupported && outputFormatControl1.Hex;
                _configuration.OutputLength = fieldLength.Byte;
                // The checkbox is stored as a byte flag: checked gives 1, unchecked gives 0.
                _configuration.FullId = cbFullId.Checked ? (byte)1 : (byte)0;
                return _configuration;
            }

            set
            {
                _configuration = value;

                cbReversed.Checked = value.ReversedOrder;
                fieldLength.Byte = value.OutputLength;
                outputFormatControl1.Hex = value.HexadecimalOutput;
                // Only a stored 1 checks the box; any other byte leaves it unchecked. A change of
                // state fires CbFullId_CheckedChanged, which updates whether the length field is
                // enabled.
                cbFullId.Checked = _configuration.FullId == 1;
            }
        }

        /// <summary>
        /// Disables the length field while full ID is ticked; the field keeps its value, and the
        /// getter still writes it to OutputLength.
        /// </summary>
        private void CbFullId_CheckedChanged(object sender, EventArgs e)
        {
            fieldLength.Enabled = !cbFullId.Checked;
        }

        private void LoadStrings()
        {
            fieldLength.NameText = MifareConfigStrings.Length;
            cbReversed.Text = MifareConfigStrings.ReversedOrder;
        }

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbReversed = new System.Windows.Forms.CheckBox();
            this.fieldLength = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
            this.outputFormatControl1 = new Ralsaza.RegistreraConfig.Views.UserControls.OutputFormatControl();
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
            this.fieldLength.Byte = ((byte)(1));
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
    }
}
