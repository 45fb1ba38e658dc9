/*
 * Forwards a request to show the Mifare configuration dialog for a given configuration number to
 * the configurator it is handed.
 */
using Ralsaza.RegistreraConfig.Protocol.A6;
using Ralsaza.RegistreraConfig.Protocol.B1;
using Ralsaza.RegistreraConfig.Version.A6;
using Ralsaza.RegistreraConfig.Version.B1;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Factories
{
    public static class MifareConfigFactory
    {
        internal static void ShowDialog(IRegistreraConfigurator registreraConfigurator, int number)
        {
            // A null configurator makes the call a silent no-op.
            if (registreraConfigurator == null)
                return;
            registreraConfigurator.ShowMifareConfigDialog(number);
        }
    }
}
