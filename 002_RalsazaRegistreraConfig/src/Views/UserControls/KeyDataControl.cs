/*
 * Builds a panel for entering two six-byte hex keys, labelled Key A and Key B, and for picking
 * access options from two tab pages: blocks 0 to 2 and block 3. The constructor only lays out the
 * controls. Each tab page holds eight radio buttons, and WinForms unchecks the others in the same
 * parent, so each page keeps at most one choice. None starts checked.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Resources;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    public class KeyDataControl : UserControl
    {
        public KeyDataControl()
        {
            InitializeComponent();
        }

        #region Dispose
        /// <summary>
        /// Frees the designer container only on an explicit Dispose, and then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        Label lblKeyB;
        Label lblKeyA;
        /// <summary>
        /// Like hbKeyA, it is set to six boxes, one per key byte.
        /// </summary>
        HexByteTextBoxes hKeyB;
        HexByteTextBoxes hbKeyA;
        /// <summary>
        /// The block 3 options are grouped by their parent tab page, separately from the rbB02 set.
        /// </summary>
        RadioButton rbB3_0;
        RadioButton rbB3_1;
        RadioButton rbB3_2;
        RadioButton rbB3_3;
        RadioButton rbB3_4;
        RadioButton rbB3_5;
        RadioButton rbB3_6;
        RadioButton rbB3_7;
        RadioButton rbB02_0;
        RadioButton rbB02_1;
        RadioButton rbB02_2;
        RadioButton rbB02_3;
        RadioButton rbB02_4;
        RadioButton rbB02_5;
        RadioButton rbB02_6;
        RadioButton rbB02_7;
        TabPage tpBlock3;
        TabPage tpBlock012;
        TabControl tabControl1;

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpBlock012 = new System.Windows.Forms.TabPage();
            this.rbB02_7 = new System.Windows.Forms.RadioButton();
            this.rbB02_6 = new System.Windows.Forms.RadioButton();
            this.rbB02_5 = new System.Windows.Forms.RadioButton();
            this.rbB02_4 = new System.Windows.Forms.RadioButton();
            this.rbB02_3 = new System.Windows.Forms.RadioButton();
            this.rbB02_2 = new System.Windows.Forms.RadioButton();
            this.rbB02_1 = new System.Windows.Forms.RadioButton();
            this.rbB02_0 = new System.Windows.Forms.RadioButton();
            this.tpBlock3 = new System.Windows.Forms.TabPage();
            this.rbB3_7 = new System.Windows.Forms.RadioButton();
            this.rbB3_6 = new System.Windows.Forms.RadioButton();
            this.rbB3_5 = new System.Windows.Forms.RadioButton();
            this.rbB3_4 = new System.Windows.Forms.RadioButton();
            this.rbB3_3 = new System.Windows.Forms.RadioButton();
            this.rbB3_2 = new System.Windows.Forms.RadioButton();
            this.rbB3_1 = new System.Windows.Forms.RadioButton();
            this.rbB3_0 = new System.Windows.Forms.RadioButton();
            this.hbKeyA = new Ralsaza.RegistreraConfig.Views.UserControls.HexByteTextBoxes();
            this.hKeyB = new Ralsaza.RegistreraConfig.Views.UserControls.HexByteTextBoxes();
            this.lblKeyA = new System.Windows.Forms.Label();
            this.lblKeyB = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tpBlock012.SuspendLayout();
            this.tpBlock3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpBlock012);
            this.tabControl1.Controls.Add(this.tpBlock3);
            this.tabControl1.Location = new System.Drawing.Point(3, 71);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(479, 228);
            this.tabControl1.TabIndex = 54;
            // 
            // tpBlock012
            // 
            this.tpBlock012.Controls.Add(this.rbB02_7);
            this.tpBlock012.Controls.Add(this.rbB02_6);
            this.tpBlock012.Controls.Add(this.rbB02_5);
            this.tpBlock012.Controls.Add(this.rbB02_4);
            this.tpBlock012.Controls.Add(this.rbB02_3);
            this.tpBlock012.Controls.Add(this.rbB02_2);
            this.tpBlock012.Controls.Add(this.rbB02_1);
            this.tpBlock012.Controls.Add(this.rbB02_0);
            this.tpBlock012.Location = new System.Drawing.Point(4, 22);
            this.tpBlock012.Name = "tpBlock012";
            this.tpBlock012.Padding = new System.Windows.Forms.Padding(3);
            this.tpBlock012.Size = new System.Drawing.Size(471, 202);
            this.tpBlock012.TabIndex = 0;
            this.tpBlock012.Text = "Block 0 till 2";
            this.tpBlock012.UseVisualStyleBackColor = true;
            // 
            // rbB02_7
            // 
            this.rbB02_7.AutoSize = true;
            this.rbB02_7.Location = new System.Drawing.Point(5, 167);
            this.rbB02_7.Name = "rbB02_7";
            this.rbB02_7.Size = new System.Drawing.Size(79, 17);
            this.rbB02_7.TabIndex = 21;
            this.rbB02_7.TabStop = true;
            this.rbB02_7.Text = "No access.";
            this.rbB02_7.UseVisualStyleBackColor = true;
            // 
            // rbB02_6
            // 
            this.rbB02_6.AutoSize = true;
            this.rbB02_6.Location = new System.Drawing.Point(5, 144);
            this.rbB02_6.Name = "rbB02_6";
            this.rbB02_6.Size = new System.Drawing.Size(397, 17);
            this.rbB02_6.TabIndex = 20;
            this.rbB02_6.TabStop = true;
            this.rbB02_6.Text = "Read, decrement, transfer, restore with Key A or B. Write, increment with Key B";
            this.rbB02_6.UseVisualStyleBackColor = true;
            // 
            // rbB02_5
            // 
            this.rbB02_5.AutoSize = true;
            this.rbB02_5.Location = new System.Drawing.Point(5, 121);
            this.rbB02_5.Name = "rbB02_5";
            this.rbB02_5.Size = new System.Drawing.Size(129, 17);
            this.rbB02_5.TabIndex = 19;
            this.rbB02_5.TabStop = true;
            this.rbB02_5.Text = "Read only with Key B.";
            this.rbB02_5.UseVisualStyleBackColor = true;
            // 
            // rbB02_4
            // 
            this.rbB02_4.AutoSize = true;
            this.rbB02_4.Location = new System.Drawing.Point(5, 98);
            this.rbB02_4.Name = "rbB02_4";
            this.rbB02_4.Size = new System.Drawing.Size(213, 17);
            this.rbB02_4.TabIndex = 18;
            this.rbB02_4.TabStop = true;
            this.rbB02_4.Text = "Read with Key A or B. Write with Key B.";
            this.rbB02_4.UseVisualStyleBackColor = true;
            // 
            // rbB02_3
            // 
            this.rbB02_3.AutoSize = true;
            this.rbB02_3.Location = new System.Drawing.Point(5, 75);
            this.rbB02_3.Name = "rbB02_3";
            this.rbB02_3.Size = new System.Drawing.Size(135, 17);
            this.rbB02_3.TabIndex = 17;
            this.rbB02_3.TabStop = true;
            this.rbB02_3.Text = "Read, write with Key B.";
            this.rbB02_3.UseVisualStyleBackColor = true;
            // 
            // rbB02_2
            // 
            this.rbB02_2.AutoSize = true;
            this.rbB02_2.Location = new System.Drawing.Point(5, 52);
            this.rbB02_2.Name = "rbB02_2";
            this.rbB02_2.Size = new System.Drawing.Size(151, 17);
            this.rbB02_2.TabIndex = 16;
            this.rbB02_2.TabStop = true;
            this.rbB02_2.Text = "Read only with Key A or B.";
            this.rbB02_2.UseVisualStyleBackColor = true;
            // 
            // rbB02_1
            // 
            this.rbB02_1.AutoSize = true;
            this.rbB02_1.Location = new System.Drawing.Point(5, 29);
            this.rbB02_1.Name = "rbB02_1";
            this.rbB02_1.Size = new System.Drawing.Size(264, 17);
            this.rbB02_1.TabIndex = 15;
            this.rbB02_1.TabStop = true;
            this.rbB02_1.Text = "Read, decrement, transfer, restore with Key A or B.";
            this.rbB02_1.UseVisualStyleBackColor = true;
            // 
            // rbB02_0
            // 
            this.rbB02_0.AutoSize = true;
            this.rbB02_0.Location = new System.Drawing.Point(5, 6);
            this.rbB02_0.Name = "rbB02_0";
            this.rbB02_0.Size = new System.Drawing.Size(341, 17);
            this.rbB02_0.TabIndex = 14;
            this.rbB02_0.TabStop = true;
            this.rbB02_0.Text = "Read, write, increment, decrement, transfer, restore with Key A or B";
            this.rbB02_0.UseVisualStyleBackColor = true;
            // 
            // tpBlock3
            // 
            this.tpBlock3.Controls.Add(this.rbB3_7);
            this.tpBlock3.Controls.Add(this.rbB3_6);
            this.tpBlock3.Controls.Add(this.rbB3_5);
            this.tpBlock3.Controls.Add(this.rbB3_4);
            this.tpBlock3.Controls.Add(this.rbB3_3);
            this.tpBlock3.Controls.Add(this.rbB3_2);
            this.tpBlock3.Controls.Add(this.rbB3_1);
            this.tpBlock3.Controls.Add(this.rbB3_0);
            this.tpBlock3.Location = new System.Drawing.Point(4, 22);
            this.tpBlock3.Name = "tpBlock3";
            this.tpBlock3.Padding = new System.Windows.Forms.Padding(3);
            this.tpBlock3.Size = new System.Drawing.Size(471, 202);
            this.tpBlock3.TabIndex = 1;
            this.tpBlock3.Text = "Block 3";
            this.tpBlock3.UseVisualStyleBackColor = true;
            // 
            // rbB3_7
            // 
            this.rbB3_7.AutoSize = true;
            this.rbB3_7.Location = new System.Drawing.Point(6, 167);
            this.rbB3_7.Name = "rbB3_7";
            this.rbB3_7.Size = new System.Drawing.Size(191, 17);
            this.rbB3_7.TabIndex = 29;
            this.rbB3_7.TabStop = true;
            this.rbB3_7.Text = "With Key A or B: Read access bits.";
            this.rbB3_7.UseVisualStyleBackColor = true;
            // 
            // rbB3_6
            // 
            this.rbB3_6.AutoSize = true;
            this.rbB3_6.Location = new System.Drawing.Point(6, 144);
            this.rbB3_6.Name = "rbB3_6";
            this.rbB3_6.Size = new System.Drawing.Size(191, 17);
            this.rbB3_6.TabIndex = 28;
            this.rbB3_6.TabStop = true;
            this.rbB3_6.Text = "With Key A or B: Read access bits.";
            this.rbB3_6.UseVisualStyleBackColor = true;
            // 
            // rbB3_5
            // 
            this.rbB3_5.AutoSize = true;
            this.rbB3_5.Location = new System.Drawing.Point(6, 121);
            this.rbB3_5.Name = "rbB3_5";
            this.rbB3_5.Size = new System.Drawing.Size(337, 17);
            this.rbB3_5.TabIndex = 27;
            this.rbB3_5.TabStop = true;
            this.rbB3_5.Text = "With Key A or B: Read access bits. With Key B: Write access bits.";
            this.rbB3_5.UseVisualStyleBackColor = true;
            // 
            // rbB3_4
            // 
            this.rbB3_4.AutoSize = true;
            this.rbB3_4.Location = new System.Drawing.Point(6, 98);
            this.rbB3_4.Name = "rbB3_4";
            this.rbB3_4.Size = new System.Drawing.Size(333, 17);
            this.rbB3_4.TabIndex = 26;
            this.rbB3_4.TabStop = true;
            this.rbB3_4.Text = "With key A or B: Read access bits. With Key B: Write Key A or B.";
            this.rbB3_4.UseVisualStyleBackColor = true;
            // 
            // rbB3_3
            // 
            this.rbB3_3.AutoSize = true;
            this.rbB3_3.Location = new System.Drawing.Point(6, 75);
            this.rbB3_3.Name = "rbB3_3";
            this.rbB3_3.Size = new System.Drawing.Size(421, 17);
            this.rbB3_3.TabIndex = 25;
            this.rbB3_3.TabStop = true;
            this.rbB3_3.Text = "With Key A or B: Read access bits. With Key B: Write Key A or B. Write access bit" +
    "s.";
            this.rbB3_3.UseVisualStyleBackColor = true;
            // 
            // rbB3_2
            // 
            this.rbB3_2.AutoSize = true;
            this.rbB3_2.Location = new System.Drawing.Point(6, 52);
            this.rbB3_2.Name = "rbB3_2";
            this.rbB3_2.Size = new System.Drawing.Size(232, 17);
            this.rbB3_2.TabIndex = 24;
            this.rbB3_2.TabStop = true;
            this.rbB3_2.Text = "With Key A: Read access bits. Read Key B.";
            this.rbB3_2.UseVisualStyleBackColor = true;
            // 
            // rbB3_1
            // 
            this.rbB3_1.AutoSize = true;
            this.rbB3_1.Location = new System.Drawing.Point(6, 29);
            this.rbB3_1.Name = "rbB3_1";
            this.rbB3_1.Size = new System.Drawing.Size(350, 17);
            this.rbB3_1.TabIndex = 23;
            this.rbB3_1.TabStop = true;
            this.rbB3_1.Text = "With Key A: Write Key A. Read, write access bits. Read, write Key B.";
            this.rbB3_1.UseVisualStyleBackColor = true;
            // 
            // rbB3_0
            // 
            this.rbB3_0.AutoSize = true;
            this.rbB3_0.Location = new System.Drawing.Point(6, 6);
            this.rbB3_0.Name = "rbB3_0";
            this.rbB3_0.Size = new System.Drawing.Size(351, 17);
            this.rbB3_0.TabIndex = 22;
            this.rbB3_0.TabStop = true;
            this.rbB3_0.Text = "With Key A: Write Key A. Read access bits. Read, write Key B.";
            this.rbB3_0.UseVisualStyleBackColor = true;
            // 
            // hbKeyA
            // 
            this.hbKeyA.Location = new System.Drawing.Point(60, 6);
            this.hbKeyA.Name = "hbKeyA";
            this.hbKeyA.NumberOfBoxes = 6;
            this.hbKeyA.Size = new System.Drawing.Size(147, 31);
            this.hbKeyA.TabIndex = 55;
            // 
            // hKeyB
            // 
            this.hKeyB.Location = new System.Drawing.Point(60, 35);
            this.hKeyB.Name = "hKeyB";
            this.hKeyB.NumberOfBoxes = 6;
            this.hKeyB.Size = new System.Drawing.Size(147, 30);
            this.hKeyB.TabIndex = 56;
            // 
            // lblKeyA
            // 
            this.lblKeyA.AutoSize = true;
            this.lblKeyA.Location = new System.Drawing.Point(24, 13);
            this.lblKeyA.Name = "lblKeyA";
            this.lblKeyA.Size = new System.Drawing.Size(35, 13);
            this.lblKeyA.TabIndex = 57;
            this.lblKeyA.Text = "Key A";
            // 
            // lblKeyB
            // 
            this.lblKeyB.AutoSize = true;
            this.lblKeyB.Location = new System.Drawing.Point(24, 41);
            this.lblKeyB.Name = "lblKeyB";
            this.lblKeyB.Size = new System.Drawing.Size(35, 13);
            this.lblKeyB.TabIndex = 58;
            this.lblKeyB.Text = "Key B";
            // 
            // KeyDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblKeyB);
            this.Controls.Add(this.lblKeyA);
            this.Controls.Add(this.hKeyB);
            this.Controls.Add(this.hbKeyA);
            this.Controls.Add(this.tabControl1);
            this.Name = "KeyDataControl";
            this.Size = new System.Drawing.Size(480, 303);
            this.tabControl1.ResumeLayout(false);
            this.tpBlock012.ResumeLayout(false);
            this.tpBlock012.PerformLayout();
            this.tpBlock3.ResumeLayout(false);
            this.tpBlock3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
