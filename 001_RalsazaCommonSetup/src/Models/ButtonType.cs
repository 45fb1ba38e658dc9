/*
 * Tells which of the controller's four buttons raised a click and selects the matching branch in
 * ButtonClick.
 */
namespace Ralsaza.Common.Setup.Models
{
    public enum ButtonType
    {
        AbortButton,
        PreviousButton,
        NextButton,
        PrintButton
    }
}
