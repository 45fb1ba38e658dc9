/*
 * Base for controls that expose a Mifare configuration object through one abstract property.
 */
using System.Windows.Forms;

using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls
{
    internal abstract class MifareConfigurationBaseControl : UserControl
    {
        public abstract IMifareConfiguration MifareConfiguration { get; set; }
    }
}
