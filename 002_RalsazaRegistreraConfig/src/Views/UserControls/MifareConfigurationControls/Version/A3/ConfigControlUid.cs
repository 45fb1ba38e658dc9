/*
 * Edits a UID-type Mifare configuration through a reversed-order check box, an output length field
 * limited to 1 to 16, and an optional hex output selector. The setter copies a configuration's
 * values into the controls. The getter writes the controls back into that same object, creating an
 * A3 MifareConfiguration when none was set, and always stamps its type as ConfigType.UId.
 */
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.A3
{
    internal class ConfigControlUid : MifareConfigurationBaseControl
    {
        private IMifareConfiguration _configuration;
        private readonly bool _hexOutputSupported;
        private CheckBox checkBox1;
        private DataField fieldLength;
        private OutputFormatControl outputFormatControl1;
        private IContainer components = null;

        public ConfigControlUid(bool hexOutputSupported)
        {
            InitializeComponent();
            LoadStrings();

            // One assignment both hides the format selector and records whether hex output is
            // allowed, which the getter checks.
            outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
        }

        public override IMifareConfiguration MifareConfiguration
        {
            get
            {
                if (_configuration == null)
                {
                    _configuration = new Ralsaza.RegistreraConfig.Version.A3.MifareConfiguration();
                }

                _configuration.CType = ConfigType.UId;
                _configuration.ReversedOrder = checkBox1.Checked;
                // An unsupported format is ignored even if its Hex flag was set by the setter.
                _configuration.HexadecimalOutput = _hexOutputSupported && outputFormatControl1.Hex;
                _configuration.OutputLength = fieldLength.Byte;
                return _configuration;
            }
            set
            {
                // The setter leaves CType alone; it becomes UId on the next read.
                _configuration = value;
                checkBox1.Checked = value.ReversedOrder;
                fieldLength.Byte = value.OutputLength;
                outputFormatControl1.Hex = value.HexadecimalOutput;
            }
        }

        /// <summary>
        /// Must follow InitializeComponent, which creates the controls whose design-time texts are
        /// replaced here.
        /// </summary>
        private void LoadStrings()
        {
            fieldLength.NameText = MifareConfigStrings.Length;
            checkBox1.Text = MifareConfigStrings.ReversedOrder;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            checkBox1 = new CheckBox();
            fieldLength = new DataField();
            outputFormatControl1 = new OutputFormatControl();
            SuspendLayout();
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(118, 35);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(104, 17);
            checkBox1.TabIndex = 1;
            checkBox1.Text = "Omvänd ordning";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // fieldLength
            // 
            fieldLength.BackColor = SystemColors.Control;
            fieldLength.Byte = 1;
            fieldLength.FormatHex = false;
            fieldLength.Location = new Point(0, 0);
            fieldLength.Margin = new Padding(0);
            fieldLength.MaxValue = 16;
            fieldLength.MinValue = 1;
            fieldLength.Name = "fieldLength";
            fieldLength.NameText = "Längd";
            fieldLength.Size = new Size(222, 22);
            fieldLength.TabIndex = 0;
            // 
            // outputFormatControl1
            // 
            outputFormatControl1.Hex = false;
            outputFormatControl1.Location = new Point(54, 58);
            outputFormatControl1.Name = "outputFormatControl1";
            outputFormatControl1.Size = new Size(168, 40);
            outputFormatControl1.TabIndex = 2;
            // 
            // ConfigControlUid
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(outputFormatControl1);
            Controls.Add(fieldLength);
            Controls.Add(checkBox1);
            Name = "ConfigControlUid";
            Size = new Size(536, 203);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
