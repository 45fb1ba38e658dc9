namespace Ralsaza.RegistreraConfig.Views.Panels.Version.B1
{
    partial class CopyEmMode
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.gbData = new System.Windows.Forms.GroupBox();
            this.gbEm = new System.Windows.Forms.GroupBox();
            this.cbOutData = new System.Windows.Forms.CheckBox();
            this.keyControl1 = new Ralsaza.RegistreraConfig.Views.UserControls.KeyControl();
            this.gbCheck = new System.Windows.Forms.CheckBox();
            this.fieldSector = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
            this.fieldBlock = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
            this.gbData.SuspendLayout();
            this.gbEm.SuspendLayout();
            this.SuspendLayout();
            //
            // gbData
            //
            this.gbData.Controls.Add(this.fieldSector);
            this.gbData.Controls.Add(this.fieldBlock);
            this.gbData.Controls.Add(this.gbEm);
            this.gbData.Controls.Add(this.keyControl1);
            this.gbData.Controls.Add(this.gbCheck);
            this.gbData.Location = new System.Drawing.Point(3, 3);
            this.gbData.Name = "gbData";
            this.gbData.Size = new System.Drawing.Size(471, 235);
            this.gbData.TabIndex = 13;
            this.gbData.TabStop = false;
            //
            // gbEm
            //
            this.gbEm.Controls.Add(this.cbOutData);
            this.gbEm.Location = new System.Drawing.Point(237, 0);
            this.gbEm.Name = "gbEm";
            this.gbEm.Size = new System.Drawing.Size(228, 235);
            this.gbEm.TabIndex = 19;
            this.gbEm.TabStop = false;
            this.gbEm.Tag = "Em";
            //
            // cbOutData
            //
            this.cbOutData.AutoSize = true;
            this.cbOutData.Location = new System.Drawing.Point(6, 0);
            this.cbOutData.Margin = new System.Windows.Forms.Padding(2);
            this.cbOutData.Name = "cbOutData";
            this.cbOutData.Size = new System.Drawing.Size(75, 17);
            this.cbOutData.TabIndex = 16;
            this.cbOutData.Text = "Set output";
            this.cbOutData.UseVisualStyleBackColor = true;
            this.cbOutData.CheckedChanged += new System.EventHandler(this.cbOutData_CheckedChanged_1);
            //
            // keyControl1
            //
            this.keyControl1.Bytes = new byte?[6];
            this.keyControl1.KeyAChecked = true;
            this.keyControl1.Location = new System.Drawing.Point(6, 68);
            this.keyControl1.Margin = new System.Windows.Forms.Padding(4);
            this.keyControl1.Name = "keyControl1";
            this.keyControl1.Size = new System.Drawing.Size(205, 80);
            this.keyControl1.TabIndex = 18;
            //
            // gbCheck
            //
            this.gbCheck.AutoSize = true;
            this.gbCheck.Location = new System.Drawing.Point(6, 0);
            this.gbCheck.Name = "gbCheck";
            this.gbCheck.Size = new System.Drawing.Size(115, 17);
            this.gbCheck.TabIndex = 15;
            this.gbCheck.Text = "Transfer new data ";
            this.gbCheck.UseVisualStyleBackColor = true;
            //
            // fieldSector
            //
            this.fieldSector.BackColor = System.Drawing.SystemColors.Control;
            this.fieldSector.Byte = ((byte)(1));
            this.fieldSector.FormatHex = false;
            this.fieldSector.Location = new System.Drawing.Point(6, 20);
            this.fieldSector.Margin = new System.Windows.Forms.Padding(0);
            this.fieldSector.MaxValue = 39;
            this.fieldSector.MinValue = 1;
            this.fieldSector.Name = "fieldSector";
            this.fieldSector.NameText = "Sektor";
            this.fieldSector.Size = new System.Drawing.Size(206, 22);
            this.fieldSector.TabIndex = 20;
            //
            // fieldBlock
            //
            this.fieldBlock.BackColor = System.Drawing.SystemColors.Control;
            this.fieldBlock.Byte = ((byte)(0));
            this.fieldBlock.FormatHex = false;
            this.fieldBlock.Location = new System.Drawing.Point(6, 42);
            this.fieldBlock.Margin = new System.Windows.Forms.Padding(0);
            this.fieldBlock.MaxValue = 15;
            this.fieldBlock.MinValue = 0;
            this.fieldBlock.Name = "fieldBlock";
            this.fieldBlock.NameText = "Block";
            this.fieldBlock.Size = new System.Drawing.Size(206, 22);
            this.fieldBlock.TabIndex = 21;
            //
            // CopyEmMode
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbData);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CopyEmMode";
            this.Size = new System.Drawing.Size(477, 243);
            this.gbData.ResumeLayout(false);
            this.gbData.PerformLayout();
            this.gbEm.ResumeLayout(false);
            this.gbEm.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbData;
        private Ralsaza.RegistreraConfig.Views.UserControls.KeyControl keyControl1;
        private System.Windows.Forms.CheckBox gbCheck;
        private System.Windows.Forms.GroupBox gbEm;
        private System.Windows.Forms.CheckBox cbOutData;
        private Ralsaza.RegistreraConfig.Views.UserControls.DataField fieldSector;
        private Ralsaza.RegistreraConfig.Views.UserControls.DataField fieldBlock;
    }
}
