/*
 * Shows a decimal or hexadecimal choice as two radio buttons, with captions from resource strings,
 * and exposes it as the Hex flag. Only rbHex is watched: its CheckedChanged fires both when it is
 * checked and when it is unchecked, so each switch raises ValueChanged once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Ralsaza.RegistreraConfig.Resources;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    public class OutputFormatControl : UserControl
    {
        private GroupBox gbOutputFormat;
        private RadioButton rbDec;
        private RadioButton rbHex;

        public OutputFormatControl()
        {
            InitializeComponent();
            LoadStrings();
            // Subscribing after the setup steps keeps them from raising ValueChanged.
            rbHex.CheckedChanged += OnCheckedChanged;
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Neither button starts checked, so Hex reads false until a button is chosen or set.
        /// </summary>
        public bool Hex
        {
            get
            {
                return rbHex.Checked;
            }
            set
            {
                rbHex.Checked = value;
                // Unchecking rbHex does not check rbDec on its own, so Hex = false needs this line
                // to show decimal.
                rbDec.Checked = !value;
            }
        }

        private void LoadStrings()
        {
            rbHex.Text = MifareConfigStrings.Hexadecimal;
            rbDec.Text = MifareConfigStrings.Decimal;
            gbOutputFormat.Text = MifareConfigStrings.OutputFormat;
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            // With no subscribers, the change is ignored.
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.gbOutputFormat = new System.Windows.Forms.GroupBox();
            this.rbDec = new System.Windows.Forms.RadioButton();
            this.rbHex = new System.Windows.Forms.RadioButton();
            this.gbOutputFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbOutputFormat
            // 
            this.gbOutputFormat.Controls.Add(this.rbHex);
            this.gbOutputFormat.Controls.Add(this.rbDec);
            this.gbOutputFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOutputFormat.Location = new System.Drawing.Point(0, 0);
            this.gbOutputFormat.Name = "gbOutputFormat";
            this.gbOutputFormat.Size = new System.Drawing.Size(168, 40);
            this.gbOutputFormat.TabIndex = 0;
            this.gbOutputFormat.TabStop = false;
            this.gbOutputFormat.Text = "Utdataformat";
            // 
            // rbDec
            // 
            this.rbDec.AutoSize = true;
            this.rbDec.Location = new System.Drawing.Point(3, 16);
            this.rbDec.Name = "rbDec";
            this.rbDec.Size = new System.Drawing.Size(66, 17);
            this.rbDec.TabIndex = 0;
            this.rbDec.TabStop = true;
            this.rbDec.Text = "Decimalt";
            this.rbDec.UseVisualStyleBackColor = true;
            // 
            // rbHex
            // 
            this.rbHex.AutoSize = true;
            this.rbHex.Location = new System.Drawing.Point(75, 16);
            this.rbHex.Name = "rbHex";
            this.rbHex.Size = new System.Drawing.Size(89, 17);
            this.rbHex.TabIndex = 1;
            this.rbHex.TabStop = true;
            this.rbHex.Text = "Hexadecimalt";
            this.rbHex.UseVisualStyleBackColor = true;
            // 
            // OutputFormatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbOutputFormat);
            this.Name = "OutputFormatControl";
            this.Size = new System.Drawing.Size(168, 40);
            this.gbOutputFormat.ResumeLayout(false);
            this.gbOutputFormat.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
