namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.B1 {
    partial class ConfigControlMad {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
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
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0))};
            this.hbMadKey.Location = new System.Drawing.Point(86, 177);
            this.hbMadKey.Name = "hbMadKey";
            this.hbMadKey.NumberOfBoxes = 6;
            this.hbMadKey.Size = new System.Drawing.Size(175, 30);
            this.hbMadKey.TabIndex = 5;
            // 
            // fieldFuncCluster
            // 
            this.fieldFuncCluster.BackColor = System.Drawing.SystemColors.Control;
            this.fieldFuncCluster.Byte = ((byte)(0));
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
            this.fieldAppCode.Byte = ((byte)(0));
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
        null,
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0))};
            this.keyControl.KeyAChecked = true;
            this.keyControl.Location = new System.Drawing.Point(39, 91);
            this.keyControl.Name = "keyControl";
            this.keyControl.Size = new System.Drawing.Size(222, 80);
            this.keyControl.TabIndex = 3;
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
            this.fieldBlock.Byte = ((byte)(0));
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
        private KeyControl keyControl;
        private DataField fieldFuncCluster;
        private DataField fieldAppCode;
        private System.Windows.Forms.Label lblMadKey;
        private HexByteTextBoxes hbMadKey;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private DataBlockControl dataBlockControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private DataBlockControl dataBlockControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private DataBlockControl dataBlockControl3;
        private System.Windows.Forms.TabPage tabPage4;
        private DataBlockControl dataBlockControl4;
        private DataField fieldLength;
        private OutputFormatControl outputFormatControl1;
        private DataField fieldBlock;
    }
}
