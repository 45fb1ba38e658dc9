/*
 * Holds two int-backed enums. ConfigurationMode numbers seven mode combinations from 0 to 6, and
 * FunctionModeChange uses 0 for no change, 1 for copy EM and 2 for copy Mifare.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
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
