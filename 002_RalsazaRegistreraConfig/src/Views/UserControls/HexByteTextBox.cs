/*
 * Restricts a two-character text box to hex digits and exposes its content as a nullable byte.
 * Typed keys are filtered in OnKeyPress, and characters that arrive another way are stripped in
 * the TextChanged handler. Byte parses the text through HexStringToInt, TwoCharToByte and
 * CharToByte, and writes values back as two uppercase digits.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Exceptions;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    /// <summary>
    /// Textbox accepting only hex keys.
    /// </summary>
    public class HexByteTextBox : TextBox
    {
        private const int ElementWidth = 22;
        private const int MaxChars = 2;
        /// <summary>
        /// Both filters test membership with IndexOf, so upper and lower case digits are accepted
        /// and parse to the same value.
        /// </summary>
        private readonly string allowedchars = "0123456789abcdefABCDEF";
        public HexByteTextBox()
        {
            MaxLength = MaxChars;
            Width = ElementWidth;
            Text = "";
            TextChanged += HexByteTextBox_TextChanged;
        }
        /// <summary>
        /// Pasted or assigned text bypasses OnKeyPress, so invalid characters are found here. They
        /// are collected first, then every occurrence is removed. Each Text assignment raises this
        /// handler again.
        /// </summary>
        private void HexByteTextBox_TextChanged(object sender, EventArgs e)
        {
            StringBuilder toBeReplaced = new StringBuilder();
            string str = Text;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (allowedchars.IndexOf(c) == -1)
                {
                    toBeReplaced.Append(c);
                }
            }
            string s = toBeReplaced.ToString();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Replace removes every occurrence, so a character listed twice in s makes its
                // later pass a no-op.
                Text = Text.Replace(c.ToString(), string.Empty);
            }
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (allowedchars.IndexOf(e.KeyChar) >= 0)
            {
                return;
            }
            // Backspace is let through so digits can be deleted; every other key, including space,
            // is swallowed by setting Handled.
            if (e.KeyChar == 8 /*char backspace*/)
            {
                return;
            }
            e.Handled = true;
        }
        public byte? Byte
        {
            get
            {
                // An empty box maps to null rather than to zero.
                if (String.IsNullOrEmpty(Text))
                {
                    return null;
                }
                try
                {
                    return HexStringToInt(Text);
                }
                catch (Exception)
                {
                    // A parse failure also yields null, so a caller cannot tell unparsable text
                    // from an empty box.
                    return null;
                }
            }
            set
            {
                if (value == null)
                {
                    Text = string.Empty;
                }
                else
                {
                    byte b = (byte)value;
                    // The format string is "X2", so 10 becomes "0A" and 255 becomes "FF".
                    Text = b.ToString("X" + MaxLength.ToString());
                }
            }
        }
        private byte CharToByte(char ch)
        {
            if (Char.IsNumber(ch))
            {
                // Subtracting 48, the code of '0', gives the digit value, so '7' gives 7.
                return (byte)(ch - 48);
            }
            else if (Char.IsUpper(ch) && ch <= 'F')
            {
                return (byte)(ch - 'A' + 0xa);
            }
            else if ((Char.IsLower(ch)) && ch <= 'f')
            {
                // For example 'c' gives 2 + 10 = 12.
                return (byte)(ch - 'a' + 0xA);
            }
            throw new GenericException("Could not parse charcter in hex string '" + ch + "'");
        }
        private byte TwoCharToByte(String str)
        {
            if (str.Length == 0)
            {
                // An empty string gives 0 here, but the Byte getter returns null before it reaches
                // this call.
                return 0;
            }
            if (str.Length == 1)
            {
                // A lone digit becomes the whole value, so "A" gives 10.
                return CharToByte(str[0]);
            }
            if (str.Length == 2)
            {
                // The first character is the high nibble, so "3F" gives 3 * 16 + 15 = 63.
                return (byte)(CharToByte(str[0]) * 0x10 + CharToByte(str[1]));
            }
            throw new GenericException("Wrong text length");
        }
        protected byte HexStringToInt(String str)
        {
            if (str.Length <= 2)
            {
                return TwoCharToByte(str);
            }
            // Longer text keeps its first two characters; MaxLength limits typing but not text
            // assigned from code.
            return TwoCharToByte(str.Substring(0, 2));
        }
    }
}
