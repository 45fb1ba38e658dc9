/*
 * Shows the licence step: Next is enabled only while the accept box is checked, and the Print
 * button, handled by this page, opens a print dialog and prints the licence text over as many
 * pages as it needs. Printing keeps one piece of state, _printedLength. The Print handler resets
 * it to zero, and printDoc_PrintPage then advances it page by page until the whole text is out.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ralsaza.Common.Setup.Views
{
    using System;
    using System.Drawing.Printing;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using Controller;
    using Models;
    using ViewModels;
    using D = System.Drawing;
    using W = System.Windows.Forms;

    public partial class LicensPageView : UserControl, IPage
    {
        public LicensPageView()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel;
            this.InstallPageController.NextButton.IsEnabled = false;
            this.InstallPageController.PrintButton.Visibility = Visibility.Visible;
            this.InstallPageController.PrintButton.ManualHandleButtonEvent = true;
            this.InstallPageController.PrintButton.Button_Click += (s, e) =>
            {
                W.PrintDialog pd = new W.PrintDialog();

                PrintDocument pDoc = new PrintDocument();
                pDoc.PrintPage += new PrintPageEventHandler(this.printDoc_PrintPage);
                pDoc.DocumentName = "Licens text";
                pd.Document = pDoc;
                pd.AllowSelection = true;
                pd.AllowSomePages = true;

                if (pd.ShowDialog() == W.DialogResult.OK)
                {
                    // The offset is reset before each print; otherwise a second print would start
                    // where the previous one stopped.
                    this._printedLength = 0;
                    pDoc.Print();
                }
            };
        }

        // How much of the licence text the pages printed so far hold.
        private int _printedLength;

        public InstallPageController InstallPageController { get; set; } = new InstallPageController(false);

        public BaseViewModel ViewModel { get; set; } = new LicensViewModel();

        /// <summary>
        /// A null value yields an empty stream; any other text is encoded as UTF-8.
        /// </summary>
        public static MemoryStream GenerateStreamFromString(string value)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        [SuppressMessage("Critical Code Smell", "S2437:Nullable value types should not be compared using \"==\"", Justification = "<Pending>")]
        private void AcceptLicens_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so only true enables Next; both false and null disable
            // it.
            this.InstallPageController.NextButton.IsEnabled = this.AcceptLicens.IsChecked == true;
        }

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            using (D.Font printFont = new D.Font("Times New Roman", 14, D.FontStyle.Regular))
            using (D.Brush drawBrush = new D.SolidBrush(D.Color.Black))
            {
                // This leaves a 20-unit margin on each side: the drawing area is the visible
                // bounds less 40 in both width and height.
                var area = new D.Rectangle(20, 20, (int)(e.Graphics.VisibleClipBounds.Width - float.Parse("40")), (int)(e.Graphics.VisibleClipBounds.Height - float.Parse("40")));
                // Each page prints the text that the pages before it did not hold.
                string text = this.LicensText.Text.Substring(this._printedLength);
                // MeasureString reports in fitted how many characters of the remaining text fit
                // the area. DrawString then draws that same text into the same area, where any
                // overflow is clipped.
                e.Graphics.MeasureString(text, printFont, area.Size, D.StringFormat.GenericDefault, out int fitted, out int lines);
                e.Graphics.DrawString(text, printFont, drawBrush, area, D.StringFormat.GenericDefault);
                this._printedLength += fitted;
                // Example: 5000 characters with 1800 fitting per page give offsets 0, 1800 and
                // 3600; after the third page the offset reaches 5000 and HasMorePages turns false.
                e.HasMorePages = this._printedLength < this.LicensText.Text.Length;
            }
        }
    }
}
