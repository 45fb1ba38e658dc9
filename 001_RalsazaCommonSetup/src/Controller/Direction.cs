/*
 * Navigation directions; None is the starting value of InstallPageController.LastDirection before
 * any handled click.
 */
namespace Ralsaza.Common.Setup.Controller
{
    public enum Direction
    {
        Next,
        Previous,
        None
    }
}
