using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    /// <summary>
    /// This class allow users to enter a list of bytes in hexadecimal format.
    /// It consists of a number of textboxes restricted to two numbers each (one byte)
    /// </summary>
    public partial class HexByteTextBoxes : UserControl
    {
        /// <summary>
        /// List order is both the on-screen order and the index order of Bytes.
        /// </summary>
        private readonly List<HexByteTextBox> boxes = new List<HexByteTextBox>();
        public event EventHandler DataChanged;
        public HexByteTextBoxes()
        {
            InitializeComponent();

            // The control always has at least one box, and NumberOfBoxes never removes the last
            // one.
            AddHexBox();
        }
        /// <summary>
        /// Gets or sets an array of bytes, each byte is displayed in one textbox
        /// as two hexidecimal numbers. Each box can be empty, i.e. holding null.
        /// </summary>
        public byte?[] Bytes
        {
            get
            {
                byte?[] arr = new byte?[boxes.Count];
                for (int i = 0; i < boxes.Count; i++)
                {
                    arr[i] = boxes[i].Byte;
                }
                return arr;
            }
            set
            {
                // Only the overlap is copied: surplus values are ignored and surplus boxes keep
                // their text. value must not be null.
                for (int i = 0; i < boxes.Count && i < value.GetLength(0); i++)
                {
                    boxes[i].Byte = value[i];
                }
            }
        }
        public int NumberOfBoxes
        {
            get
            {
                return boxes.Count;
            }
            set
            {
                // Boxes are removed from the end, keeping one, so zero or negative counts leave a
                // single box.
                while (boxes.Count > value && boxes.Count > 1)
                {
                    RemoveHexBox(boxes[boxes.Count - 1]);
                }
                while (boxes.Count < value)
                {
                    AddHexBox();
                }
            }
        }
        public void Clear()
        {
            foreach (HexByteTextBox box in boxes)
            {
                box.Text = String.Empty;
            }
        }
        private void AddHexBox()
        {
            HexByteTextBox nextHexBox = new HexByteTextBox
            {
                TextAlign = HorizontalAlignment.Center
            };
            flowLayoutPanel1.Controls.Add(nextHexBox);
            boxes.Add(nextHexBox);
            nextHexBox.TextChanged += Box_TextChanged;
        }
        private void Box_TextChanged(object sender, EventArgs e)
        {
            HexByteTextBox box = sender as HexByteTextBox;
            // When the caret sits after the last allowed character, a simulated Tab moves focus
            // on. The new box's text is selected so typing overwrites it.
            if (box.SelectionStart == box.MaxLength)
            {
                SendKeys.Send("{TAB}");
                HexByteTextBox newActiveBox = ActiveControl as HexByteTextBox;
                if (newActiveBox != null)
                {
                    newActiveBox.SelectAll();
                }
            }
            // This fires for every text change, including ones made through Bytes or Clear.
            if (DataChanged != null)
                DataChanged(sender, e);
        }
        private void RemoveHexBox(HexByteTextBox hexByteTextBox)
        {
            flowLayoutPanel1.Controls.Remove(hexByteTextBox);
            boxes.Remove(hexByteTextBox);
        }
    }
}
