namespace Ralsaza.RegistreraConfig.Views.Panels.Version.A6
{
	public partial class CombiMode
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
			this.gbLineEnding = new System.Windows.Forms.GroupBox();
			this.gbRadio = new System.Windows.Forms.GroupBox();
			this.gbMifare = new System.Windows.Forms.GroupBox();
			this.gbEm = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// gbLineEnding
			// 
			this.gbLineEnding.Location = new System.Drawing.Point(555, 5);
			this.gbLineEnding.Margin = new System.Windows.Forms.Padding(4);
			this.gbLineEnding.Name = "gbLineEnding";
			this.gbLineEnding.Padding = new System.Windows.Forms.Padding(4);
			this.gbLineEnding.Size = new System.Drawing.Size(191, 289);
			this.gbLineEnding.TabIndex = 17;
			this.gbLineEnding.TabStop = false;
			this.gbLineEnding.Tag = "LineEnding";
			this.gbLineEnding.Text = "Lineending";
			// 
			// gbRadio
			// 
			this.gbRadio.Location = new System.Drawing.Point(388, 5);
			this.gbRadio.Margin = new System.Windows.Forms.Padding(4);
			this.gbRadio.Name = "gbRadio";
			this.gbRadio.Padding = new System.Windows.Forms.Padding(4);
			this.gbRadio.Size = new System.Drawing.Size(160, 289);
			this.gbRadio.TabIndex = 16;
			this.gbRadio.TabStop = false;
			this.gbRadio.Tag = "Radio";
			this.gbRadio.Text = "Radio";
			// 
			// gbMifare
			// 
			this.gbMifare.Location = new System.Drawing.Point(175, 5);
			this.gbMifare.Margin = new System.Windows.Forms.Padding(4);
			this.gbMifare.Name = "gbMifare";
			this.gbMifare.Padding = new System.Windows.Forms.Padding(4);
			this.gbMifare.Size = new System.Drawing.Size(207, 289);
			this.gbMifare.TabIndex = 15;
			this.gbMifare.TabStop = false;
			this.gbMifare.Tag = "Mifare";
			this.gbMifare.Text = "Mifare";
			// 
			// gbEm
			// 
			this.gbEm.Location = new System.Drawing.Point(8, 5);
			this.gbEm.Margin = new System.Windows.Forms.Padding(4);
			this.gbEm.Name = "gbEm";
			this.gbEm.Padding = new System.Windows.Forms.Padding(4);
			this.gbEm.Size = new System.Drawing.Size(160, 289);
			this.gbEm.TabIndex = 14;
			this.gbEm.TabStop = false;
			this.gbEm.Tag = "Em";
			this.gbEm.Text = "EM4200";
			// 
			// CombiMode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbLineEnding);
			this.Controls.Add(this.gbRadio);
			this.Controls.Add(this.gbMifare);
			this.Controls.Add(this.gbEm);
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "CombiMode";
			this.Size = new System.Drawing.Size(750, 299);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox gbLineEnding;
		private System.Windows.Forms.GroupBox gbRadio;
		private System.Windows.Forms.GroupBox gbMifare;
		private System.Windows.Forms.GroupBox gbEm;
	}
}
