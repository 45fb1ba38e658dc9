/*
 * Common base for the setup view models; adds nothing to PropertyChangedHelper's change
 * notification.
 */
using Ralsaza.Common.Setup.Controller;

namespace Ralsaza.Common.Setup.ViewModels
{
    public class BaseViewModel : PropertyChangedHelper
    {
        public BaseViewModel()
        {
        }
    }
}
