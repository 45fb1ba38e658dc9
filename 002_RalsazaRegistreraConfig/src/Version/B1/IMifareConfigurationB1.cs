/*
 * The B1 counterpart of IMifareConfigurationA6, adding configuration mode, EM/Mifare config and
 * function mode change as bytes.
 */
using Ralsaza.RegistreraConfig.Version.Interface;
using IMifareConfiguration = Ralsaza.RegistreraConfig.Version.Interface.IMifareConfiguration;

namespace Ralsaza.RegistreraConfig.Version.B1
{
    public interface IMifareConfigurationB1 : IMifareConfiguration
    {
		byte ConfigurationMode { get; set; }
        byte EmMfConfig { get; set; }
        byte FunctionModeChange { get; set; }
    }
}
