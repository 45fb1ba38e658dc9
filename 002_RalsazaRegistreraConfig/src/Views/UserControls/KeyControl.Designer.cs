namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    partial class KeyControl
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.hexByteTextBoxes1 = new HexByteTextBoxes();
            this.rbB = new System.Windows.Forms.RadioButton();
            this.rbA = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblKey);
            this.groupBox1.Controls.Add(this.hexByteTextBoxes1);
            this.groupBox1.Controls.Add(this.rbB);
            this.groupBox1.Controls.Add(this.rbA);
            this.groupBox1.Location = new System.Drawing.Point(1, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(202, 78);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Key";
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new System.Drawing.Point(7, 50);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(25, 13);
            this.lblKey.TabIndex = 10;
            this.lblKey.Text = "Key";
            // 
            // hexByteTextBoxes1
            // 
            this.hexByteTextBoxes1.Bytes = new byte?[6];
            this.hexByteTextBoxes1.Location = new System.Drawing.Point(31, 43);
            this.hexByteTextBoxes1.Name = "hexByteTextBoxes1";
            this.hexByteTextBoxes1.NumberOfBoxes = 6;
            this.hexByteTextBoxes1.Size = new System.Drawing.Size(169, 28);
            this.hexByteTextBoxes1.TabIndex = 9;
            // 
            // rbB
            // 
            this.rbB.AutoSize = true;
            this.rbB.Location = new System.Drawing.Point(63, 20);
            this.rbB.Name = "rbB";
            this.rbB.Size = new System.Drawing.Size(50, 17);
            this.rbB.TabIndex = 8;
            this.rbB.Text = "KeyB";
            this.rbB.UseVisualStyleBackColor = true;
            // 
            // rbA
            // 
            this.rbA.AutoSize = true;
            this.rbA.Checked = true;
            this.rbA.Location = new System.Drawing.Point(7, 20);
            this.rbA.Name = "rbA";
            this.rbA.Size = new System.Drawing.Size(50, 17);
            this.rbA.TabIndex = 7;
            this.rbA.TabStop = true;
            this.rbA.Text = "KeyA";
            this.rbA.UseVisualStyleBackColor = true;
            // 
            // KeyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "KeyControl";
            this.Size = new System.Drawing.Size(205, 80);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblKey;
        private HexByteTextBoxes hexByteTextBoxes1;
        private System.Windows.Forms.RadioButton rbB;
        private System.Windows.Forms.RadioButton rbA;
    }
}
