/*
 * Extends the shared Mifare configuration with three byte settings: configuration mode, EM/Mifare
 * config and function mode change.
 */
using Ralsaza.RegistreraConfig.Version.Interface;
using IMifareConfiguration = Ralsaza.RegistreraConfig.Version.Interface.IMifareConfiguration;

namespace Ralsaza.RegistreraConfig.Version.A6
{
    public interface IMifareConfigurationA6 : IMifareConfiguration
    {
		byte ConfigurationMode{ get; set; }
        byte EmMfConfig { get; set; }
        byte FunctionModeChange { get; set; }
    }
}
