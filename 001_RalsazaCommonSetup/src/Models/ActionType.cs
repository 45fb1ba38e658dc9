/*
 * Actions a button can be tied to; the controller creates all four of its buttons with None.
 */
namespace Ralsaza.Common.Setup.Models
{
    public enum ActionType
    {
        None,
        Install,
        Uninstall,
        Repare,
        Update,
    }
}
