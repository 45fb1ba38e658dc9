/*
 * B1 repeats the A6 enums value for value: ConfigurationMode runs 0 to 6, and FunctionModeChange
 * is 0 for no change, 1 for copy EM and 2 for copy Mifare.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal enum ConfigurationMode
    {
        ConfigurationOnly = 0,
        ConfigurationAndFunctionModeChange,
        ConfigAndFunctionModeAndEmChange,
        ConfigAndFunctionModeAndMfChange,
        FunctionModeAndEmChange,
        FunctionModeAndMfChange,
        FunctionModeChange
    }
    internal enum FunctionModeChange
    {
        NoChange = 0,
        ChangeToCopyEm = 1,
        ChangeToCopyMf = 2
    }
}
