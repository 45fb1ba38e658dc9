/*
 * A user control pairing a label with a NumericUpDown that holds one byte, re-raising the inner
 * value change as DataChanged. Range and display base pass straight through to the NumericUpDown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    /// <summary>
    /// A labelled byte input shown in decimal or hexadecimal, limited to MinValue..MaxValue.
    /// </summary>
    public class DataField : UserControl
    {
        private Label lblName;
        private NumericUpDown numValue;

        public DataField()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, because numValue only exists from there.
            numValue.ValueChanged += NumValue_ValueChanged;
        }

        public event EventHandler DataChanged;

        /// <summary>
        /// A value outside the range is moved to the nearest limit.
        /// </summary>
        public byte Byte
        {
            get { return (byte)numValue.Value; }
            // For example, with MinValue 10, setting Byte to 5 stores 10, and with MaxValue 200,
            // setting 250 stores 200.
            set { numValue.Value = Math.Max(numValue.Minimum, Math.Min(numValue.Maximum, value)); }
        }

        public bool FormatHex
        {
            get { return numValue.Hexadecimal; }
            set { numValue.Hexadecimal = value; }
        }

        public int MaxValue
        {
            get { return (int)numValue.Maximum; }
            set { numValue.Maximum = value; }
        }

        public int MinValue
        {
            get { return (int)numValue.Minimum; }
            set { numValue.Minimum = value; }
        }

        public string NameText
        {
            get { return lblName.Text; }
            set { lblName.Text = value; }
        }

        private void NumValue_ValueChanged(object sender, EventArgs e)
        {
            // The sender is this control rather than the inner NumericUpDown. It fires for user
            // edits and for a changed value set through Byte.
            DataChanged?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            lblName = new Label();
            numValue = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)numValue).BeginInit();
            SuspendLayout();
            // 
            // lblName
            // 
            lblName.Location = new Point(0, 3);
            lblName.Name = "lblName";
            lblName.Size = new Size(118, 17);
            lblName.TabIndex = 0;
            // 
            // numValue
            // 
            numValue.Location = new Point(118, 0);
            numValue.Maximum = byte.MaxValue;
            numValue.Name = "numValue";
            numValue.Size = new Size(60, 20);
            numValue.TabIndex = 1;
            // 
            // DataField
            // 
            Controls.Add(numValue);
            Controls.Add(lblName);
            Name = "DataField";
            Size = new Size(206, 22);
            ((System.ComponentModel.ISupportInitialize)numValue).EndInit();
            ResumeLayout(false);
        }
    }
}
