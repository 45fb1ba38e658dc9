/*
 * A fixed-size dialog whose one label is filled in by the constructor with the application name,
 * its product version and the reader's version. The OK button is also the accept button, so Enter
 * closes it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Resources;

namespace Ralsaza.RegistreraConfig.Views
{
    /// <summary>
    /// Shows the application's name and version and the firmware version of the connected
    /// Registrera; an empty version means no Registrera is connected.
    /// </summary>
    public class AboutDialog : Form
    {
        private Label lblText;
        private Button btnOk;

        public AboutDialog(string version)
        {
            InitializeComponent();
            Text = MainViewStrings.MenuAbout + " " + GeneralStrings.ApplicationName;
            // A null or empty version prints the Unknown string instead of the version.
            lblText.Text = GeneralStrings.ApplicationName + " " + Application.ProductVersion + "\n\nRegistrera: "
                           + (string.IsNullOrEmpty(version) ? GeneralStrings.Unknown : version);
        }

        private void InitializeComponent()
        {
            lblText = new Label();
            btnOk = new Button();
            SuspendLayout();
            // 
            // lblText
            // 
            lblText.Location = new Point(12, 12);
            lblText.Name = "lblText";
            lblText.Size = new Size(260, 60);
            lblText.TabIndex = 0;
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(197, 80);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "OK";
            // 
            // AboutDialog
            // 
            AcceptButton = btnOk;
            ClientSize = new Size(284, 115);
            Controls.Add(btnOk);
            Controls.Add(lblText);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutDialog";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
