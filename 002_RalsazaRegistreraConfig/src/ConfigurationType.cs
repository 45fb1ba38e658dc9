/*
 * The five setting groups, numbered 0 for Mifare through 4 for FunctionMode.
 */
namespace Ralsaza.RegistreraConfig
{
    public enum ConfigurationType
    {
        Mifare=0,
        Em,
        LineEnding,
        Radio,
        FunctionMode
    }
}
