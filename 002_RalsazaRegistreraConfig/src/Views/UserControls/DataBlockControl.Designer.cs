namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    partial class DataBlockControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rbHex = new System.Windows.Forms.RadioButton();
            this.nupStart = new System.Windows.Forms.NumericUpDown();
            this.rbLowNibble = new System.Windows.Forms.RadioButton();
            this.rbHighNibble = new System.Windows.Forms.RadioButton();
            this.gbFormat = new System.Windows.Forms.GroupBox();
            this.cbReversed = new System.Windows.Forms.CheckBox();
            this.lblLength = new System.Windows.Forms.Label();
            this.nupLength = new System.Windows.Forms.NumericUpDown();
            this.lblEnd = new System.Windows.Forms.Label();
            this.nupEnd = new System.Windows.Forms.NumericUpDown();
            this.lblStart = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nupStart)).BeginInit();
            this.gbFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // rbHex
            // 
            this.rbHex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rbHex.Location = new System.Drawing.Point(5, 65);
            this.rbHex.Name = "rbHex";
            this.rbHex.Size = new System.Drawing.Size(94, 17);
            this.rbHex.TabIndex = 13;
            this.rbHex.TabStop = true;
            this.rbHex.Text = "Hex";
            this.rbHex.UseVisualStyleBackColor = true;
            // 
            // nupStart
            // 
            this.nupStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nupStart.Location = new System.Drawing.Point(109, 26);
            this.nupStart.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nupStart.Name = "nupStart";
            this.nupStart.Size = new System.Drawing.Size(36, 20);
            this.nupStart.TabIndex = 42;
            this.nupStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nupStart.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rbLowNibble
            // 
            this.rbLowNibble.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rbLowNibble.Location = new System.Drawing.Point(5, 42);
            this.rbLowNibble.Name = "rbLowNibble";
            this.rbLowNibble.Size = new System.Drawing.Size(94, 17);
            this.rbLowNibble.TabIndex = 11;
            this.rbLowNibble.TabStop = true;
            this.rbLowNibble.Text = "Low nibble";
            this.rbLowNibble.UseVisualStyleBackColor = true;
            // 
            // rbHighNibble
            // 
            this.rbHighNibble.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.rbHighNibble.Location = new System.Drawing.Point(6, 19);
            this.rbHighNibble.Name = "rbHighNibble";
            this.rbHighNibble.Size = new System.Drawing.Size(94, 17);
            this.rbHighNibble.TabIndex = 9;
            this.rbHighNibble.TabStop = true;
            this.rbHighNibble.Text = "High nibble";
            this.rbHighNibble.UseVisualStyleBackColor = true;
            // 
            // gbFormat
            // 
            this.gbFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFormat.Controls.Add(this.cbReversed);
            this.gbFormat.Controls.Add(this.rbHex);
            this.gbFormat.Controls.Add(this.rbLowNibble);
            this.gbFormat.Controls.Add(this.rbHighNibble);
            this.gbFormat.Location = new System.Drawing.Point(151, 3);
            this.gbFormat.Name = "gbFormat";
            this.gbFormat.Size = new System.Drawing.Size(106, 117);
            this.gbFormat.TabIndex = 48;
            this.gbFormat.TabStop = false;
            this.gbFormat.Text = "Format";
            // 
            // cbReversed
            // 
            this.cbReversed.AutoSize = true;
            this.cbReversed.Location = new System.Drawing.Point(6, 88);
            this.cbReversed.Name = "cbReversed";
            this.cbReversed.Size = new System.Drawing.Size(94, 17);
            this.cbReversed.TabIndex = 14;
            this.cbReversed.Text = "Revered order";
            this.cbReversed.UseVisualStyleBackColor = true;
            // 
            // lblLength
            // 
            this.lblLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLength.Location = new System.Drawing.Point(6, 80);
            this.lblLength.Name = "lblLength";
            this.lblLength.Size = new System.Drawing.Size(97, 13);
            this.lblLength.TabIndex = 47;
            this.lblLength.Text = "Längd";
            this.lblLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nupLength
            // 
            this.nupLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nupLength.Location = new System.Drawing.Point(109, 78);
            this.nupLength.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.nupLength.Name = "nupLength";
            this.nupLength.Size = new System.Drawing.Size(36, 20);
            this.nupLength.TabIndex = 46;
            this.nupLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nupLength.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblEnd
            // 
            this.lblEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEnd.Location = new System.Drawing.Point(6, 54);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(97, 13);
            this.lblEnd.TabIndex = 45;
            this.lblEnd.Text = "Slut";
            this.lblEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nupEnd
            // 
            this.nupEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nupEnd.Location = new System.Drawing.Point(109, 52);
            this.nupEnd.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nupEnd.Name = "nupEnd";
            this.nupEnd.Size = new System.Drawing.Size(36, 20);
            this.nupEnd.TabIndex = 44;
            this.nupEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nupEnd.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblStart
            // 
            this.lblStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStart.Location = new System.Drawing.Point(3, 28);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(100, 13);
            this.lblStart.TabIndex = 43;
            this.lblStart.Text = "Start";
            this.lblStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DataBlockControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nupStart);
            this.Controls.Add(this.gbFormat);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.nupLength);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.nupEnd);
            this.Controls.Add(this.lblStart);
            this.Name = "DataBlockControl";
            this.Size = new System.Drawing.Size(260, 123);
            ((System.ComponentModel.ISupportInitialize)(this.nupStart)).EndInit();
            this.gbFormat.ResumeLayout(false);
            this.gbFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupEnd)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton rbHex;
        private System.Windows.Forms.NumericUpDown nupStart;
        private System.Windows.Forms.RadioButton rbLowNibble;
        private System.Windows.Forms.RadioButton rbHighNibble;
        private System.Windows.Forms.GroupBox gbFormat;
        private System.Windows.Forms.Label lblLength;
        private System.Windows.Forms.NumericUpDown nupLength;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.NumericUpDown nupEnd;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.CheckBox cbReversed;
    }
}
