/*
 * Edits one data block: Start, End and Length are byte values held in spin boxes, and BlockFormat
 * is held in three radio buttons plus a reversed-order check box. The BlockFormat setter maps each
 * enum value onto one radio and the check box. GetBlockFormat reads them back, with a checked box
 * meaning the Msb variant. Two visibility flags hide parts of the editor, and hiding the format
 * radios makes reads fall back to a hex format. Captions are loaded from resources once the
 * controls exist.
 */
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Resources;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    public partial class DataBlockControl : UserControl
    {
        /// <summary>
        /// Backs FormatOptionVisible, which GetBlockFormat reads to choose between the radio
        /// buttons and the hex fallback.
        /// </summary>
        private bool _formatOptionVisible = true;
        private bool _lengthOptionVisible = true;

        public DataBlockControl()
        {
            // LoadStrings must follow InitializeComponent, because it writes captions onto the
            // controls created there.
            InitializeComponent();
            LoadStrings();
        }

        public byte End
        {
            // The designer limits this spin box to 0–15, so the cast to byte loses nothing;
            // setting a value above 15 makes NumericUpDown throw ArgumentOutOfRangeException.
            get { return (byte)nupEnd.Value; }
            set { nupEnd.Value = value; }
        }

        public bool FormatOptionVisible
        {
            get { return _formatOptionVisible; }
            set
            {
                _formatOptionVisible = value;
                // Only the radios are hidden; cbReversed stays visible because the hex fallback
                // still reads it.
                rbHex.Visible = value;
                rbHighNibble.Visible = value;
                rbLowNibble.Visible = value;
            }
        }

        public byte Length
        {
            get { return (byte)nupLength.Value; }
            // The designer limits this spin box to 0–16, one more than Start and End allow.
            set { nupLength.Value = value; }
        }

        public bool LengthOptionVisible
        {
            get { return _lengthOptionVisible; }
            set
            {
                _lengthOptionVisible = value;
                // A hidden spin box keeps its value, so the Length getter still returns it.
                nupLength.Visible = value;
                lblLength.Visible = value;
            }
        }

        public byte Start
        {
            get { return (byte)nupStart.Value; }
            // Same 0–15 range as End, with an initial value of 1.
            set { nupStart.Value = value; }
        }

        internal BlockFormat BlockFormat
        {
            get { return GetBlockFormat(); }
            set
            {
                // Checking one radio unchecks the others in gbFormat; a value with no case here
                // leaves every control unchanged.
                switch (value)
                {
                    case BlockFormat.HighNibbleMsb:
                        rbHighNibble.Checked = true;
                        cbReversed.Checked = true;
                        break;
                    case BlockFormat.HighNibbleLsb:
                        rbHighNibble.Checked = true;
                        cbReversed.Checked = false;
                        break;
                    case BlockFormat.LowNibbleMsb:
                        rbLowNibble.Checked = true;
                        cbReversed.Checked = true;
                        break;
                    case BlockFormat.LowNibbleLsb:
                        rbLowNibble.Checked = true;
                        cbReversed.Checked = false;
                        break;
                    case BlockFormat.HexLsb:
                        rbHex.Checked = true;
                        cbReversed.Checked = false;
                        break;
                    case BlockFormat.HexMsb:
                        rbHex.Checked = true;
                        cbReversed.Checked = true;
                        break;
                }
            }
        }

        private BlockFormat GetBlockFormat()
        {
            if (!FormatOptionVisible)
            {
                // With the radios hidden their state is ignored: a checked box gives HexMsb,
                // otherwise HexLsb.
                return cbReversed.Checked ? BlockFormat.HexMsb : BlockFormat.HexLsb;
            }
            return VisibleOption();
        }

        private void LoadStrings()
        {
            lblEnd.Text = MifareConfigStrings.End;
            lblStart.Text = MifareConfigStrings.Start;
            lblLength.Text = MifareConfigStrings.Length;
            rbHex.Text = MifareConfigStrings.Hex;
            rbHighNibble.Text = MifareConfigStrings.HighNibble;
            rbLowNibble.Text = MifareConfigStrings.LowNibble;
            cbReversed.Text = MifareConfigStrings.ReversedOrder;
        }

        private BlockFormat VisibleOption()
        {
            // Each radio is tested with both check-box states, so exactly one branch matches
            // whenever any radio is checked.
            if (rbHighNibble.Checked && cbReversed.Checked)
            {
                return BlockFormat.HighNibbleMsb;
            }
            if (rbHighNibble.Checked && !cbReversed.Checked)
            {
                return BlockFormat.HighNibbleLsb;
            }
            if (rbLowNibble.Checked && cbReversed.Checked)
            {
                return BlockFormat.LowNibbleMsb;
            }
            if (rbLowNibble.Checked && !cbReversed.Checked)
            {
                return BlockFormat.LowNibbleLsb;
            }
            if (rbHex.Checked && cbReversed.Checked)
            {
                return BlockFormat.HexMsb;
            }
            if (rbHex.Checked && !cbReversed.Checked)
            {
                return BlockFormat.HexLsb;
            }
            // No radio is checked after InitializeComponent, so reading BlockFormat with formats
            // visible throws until the setter or the user picks one.
            throw new GenericException("No Format checked.");
        }
    }
}
