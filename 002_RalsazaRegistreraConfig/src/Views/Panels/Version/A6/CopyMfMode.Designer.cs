using Ralsaza.RegistreraConfig.Resources;
namespace Ralsaza.RegistreraConfig.Views.Panels.Version.A6
{
  public partial class CopyMfMode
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
      this.cbOutData = new System.Windows.Forms.CheckBox();
      this.keyControl1 = new Ralsaza.RegistreraConfig.Views.UserControls.KeyControl();
      this.gbCheck = new System.Windows.Forms.CheckBox();
      this.gbMifare = new System.Windows.Forms.GroupBox();
      this.fieldSector = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
      this.fieldBlock = new Ralsaza.RegistreraConfig.Views.UserControls.DataField();
      this.gbData.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbData
      // 
      this.gbData.Controls.Add(this.cbOutData);
      this.gbData.Controls.Add(this.keyControl1);
      this.gbData.Controls.Add(this.gbCheck);
      this.gbData.Controls.Add(this.gbMifare);
      this.gbData.Controls.Add(this.fieldSector);
      this.gbData.Controls.Add(this.fieldBlock);
      this.gbData.Location = new System.Drawing.Point(3, 3);
      this.gbData.Name = "gbData";
      this.gbData.Size = new System.Drawing.Size(556, 235);
      this.gbData.TabIndex = 14;
      this.gbData.TabStop = false;
      // 
      // cbOutData
      // 
      this.cbOutData.AutoSize = true;
      this.cbOutData.Location = new System.Drawing.Point(280, 19);
      this.cbOutData.Name = "cbOutData";
      this.cbOutData.Size = new System.Drawing.Size(75, 17);
      this.cbOutData.TabIndex = 21;
      this.cbOutData.Text = "Set output";
      this.cbOutData.UseVisualStyleBackColor = true;
      // 
      // keyControl1
      // 
      this.keyControl1.Bytes = new System.Nullable<byte>[6];
      this.keyControl1.KeyAChecked = true;
      this.keyControl1.Location = new System.Drawing.Point(7, 106);
      this.keyControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.keyControl1.Name = "keyControl1";
      this.keyControl1.Size = new System.Drawing.Size(205, 80);
      this.keyControl1.TabIndex = 18;
      // 
      // gbCheck
      // 
      this.gbCheck.AutoSize = true;
      this.gbCheck.Location = new System.Drawing.Point(7, 19);
      this.gbCheck.Name = "gbCheck";
      this.gbCheck.Size = new System.Drawing.Size(115, 17);
      this.gbCheck.TabIndex = 15;
      this.gbCheck.Text = "Transfer new data ";
      this.gbCheck.UseVisualStyleBackColor = true;
      // 
      // gbMifare
      // 
      this.gbMifare.Location = new System.Drawing.Point(272, 35);
      this.gbMifare.Name = "gbMifare";
      this.gbMifare.Size = new System.Drawing.Size(284, 200);
      this.gbMifare.TabIndex = 19;
      this.gbMifare.TabStop = false;
      this.gbMifare.Tag = "Mifare";
      // 
      // fieldSector
      // 
      this.fieldSector.BackColor = System.Drawing.SystemColors.Control;
      this.fieldSector.Byte = ((byte)(1));
      this.fieldSector.FormatHex = false;
      this.fieldSector.Location = new System.Drawing.Point(7, 49);
      this.fieldSector.Margin = new System.Windows.Forms.Padding(0);
      this.fieldSector.MaxValue = 39;
      this.fieldSector.MinValue = 1;
      this.fieldSector.Name = "fieldSector";
      this.fieldSector.NameText = "Sektor";
      this.fieldSector.Size = new System.Drawing.Size(206, 22);
      this.fieldSector.TabIndex = 16;
      this.fieldSector.Load += new System.EventHandler(this.fieldSector_Load);
      // 
      // fieldBlock
      // 
      this.fieldBlock.BackColor = System.Drawing.SystemColors.Control;
      this.fieldBlock.Byte = ((byte)(0));
      this.fieldBlock.FormatHex = false;
      this.fieldBlock.Location = new System.Drawing.Point(7, 71);
      this.fieldBlock.Margin = new System.Windows.Forms.Padding(0);
      this.fieldBlock.MaxValue = 15;
      this.fieldBlock.MinValue = 0;
      this.fieldBlock.Name = "fieldBlock";
      this.fieldBlock.NameText = "Block";
      this.fieldBlock.Size = new System.Drawing.Size(206, 22);
      this.fieldBlock.TabIndex = 17;
      // 
      // CopyMfMode
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gbData);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "CopyMfMode";
      this.Size = new System.Drawing.Size(604, 310);
      this.gbData.ResumeLayout(false);
      this.gbData.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.GroupBox gbData;
    private System.Windows.Forms.GroupBox gbMifare;
    private UserControls.KeyControl keyControl1;
    private UserControls.DataField fieldBlock;
    private UserControls.DataField fieldSector;
    private System.Windows.Forms.CheckBox gbCheck;
    private System.Windows.Forms.CheckBox cbOutData;
  }
}
