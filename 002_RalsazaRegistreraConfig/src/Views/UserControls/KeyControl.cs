/*
 * Combines KeyA/KeyB radio buttons with six hex byte boxes and reports any change through one
 * DataChanged event. Byte edits are forwarded with the inner box as sender, while radio changes
 * are raised with this control as sender.
 */
using System;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Resources;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    public partial class KeyControl : UserControl
    {
        public event EventHandler DataChanged;
        public KeyControl()
        {
            InitializeComponent();
            LoadStrings();

            // Switching between A and B fires CheckedChanged on both buttons, so DataChanged is
            // raised twice per switch.
            rbA.CheckedChanged += new EventHandler(Rb_CheckedChanged);
            rbB.CheckedChanged += new EventHandler(Rb_CheckedChanged);
        }
        public byte?[] Bytes
        {
            get
            {
                return hexByteTextBoxes1.Bytes;
            }
            set
            {
                // Only as many bytes as there are boxes are copied: extra values are dropped, and
                // boxes past the end of a shorter array keep their text.
                hexByteTextBoxes1.Bytes = value;
            }
        }
        public bool KeyAChecked
        {
            set
            {
                rbA.Checked = value;
                // Both radios are set explicitly, so false selects KeyB even when neither radio
                // was checked before.
                rbB.Checked = !value;
            }
            get
            {
                return rbA.Checked;
            }
        }
        public void Clear()
        {
            hexByteTextBoxes1.Clear();
        }
        private void HexByteTextBoxes1_DataChanged(object sender, EventArgs e)
        {
            // The inner sender is passed on unchanged, so handlers see the HexByteTextBox that
            // changed rather than this control.
            if (DataChanged != null)
                DataChanged(sender, e);
        }
        private void LoadStrings()
        {
            groupBox1.Text = MifareConfigStrings.KeyHeading;
            lblKey.Text = MifareConfigStrings.Key;
            rbA.Text = MifareConfigStrings.KeyA;
            rbB.Text = MifareConfigStrings.KeyB;
            hexByteTextBoxes1.DataChanged += new EventHandler(HexByteTextBoxes1_DataChanged);
        }
        private void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }
        private void Rb_CheckedChanged(object sender, EventArgs e)
        {
            OnDataChanged(e);
        }
    }
}
