/*
 * Shows a Data label beside sixteen hex byte boxes, all built by InitializeComponent.
 */
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views.UserControls
{
    public partial class HexDataControl : UserControl
    {
        public HexDataControl()
        {
            InitializeComponent();
        }
    }
}
