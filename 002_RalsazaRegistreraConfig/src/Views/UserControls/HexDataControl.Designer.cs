namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    partial class HexDataControl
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
            this.lblData = new System.Windows.Forms.Label();
            this.hexByteTextBoxes1 = new HexByteTextBoxes();
            this.SuspendLayout();
            // 
            // lblData
            // 
            this.lblData.AutoSize = true;
            this.lblData.Location = new System.Drawing.Point(4, 10);
            this.lblData.Name = "lblData";
            this.lblData.Size = new System.Drawing.Size(30, 13);
            this.lblData.TabIndex = 58;
            this.lblData.Text = "Data";
            // 
            // hexByteTextBoxes1
            // 
            this.hexByteTextBoxes1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hexByteTextBoxes1.Location = new System.Drawing.Point(45, 3);
            this.hexByteTextBoxes1.Name = "hexByteTextBoxes1";
            this.hexByteTextBoxes1.NumberOfBoxes = 16;
            this.hexByteTextBoxes1.Size = new System.Drawing.Size(390, 26);
            this.hexByteTextBoxes1.TabIndex = 57;
            // 
            // HexDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblData);
            this.Controls.Add(this.hexByteTextBoxes1);
            this.Name = "HexDataControl";
            this.Size = new System.Drawing.Size(435, 35);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblData;
        private HexByteTextBoxes hexByteTextBoxes1;
    }
}
