/*
 * Setup stage values; the controller's own InstallStep property holds a Burn LaunchAction, not
 * this enum.
 */
namespace Ralsaza.Common.Setup.Controller
{
    public enum InstallStep
    {
        Prepare,
        Install,
        Uninstall,
        Repair
    }
}
