/*
 * Holds the list of Wix parameters for a confirmation view and raises a change notification each
 * time the whole list is assigned.
 */
using Ralsaza.Common.Setup.Wix;
using Microsoft.Deployment.WindowsInstaller;
using System.Collections.Generic;
using System.Linq;

namespace Ralsaza.Common.Setup.ViewModels
{
    public class ConfirmParametersViewModel : BaseViewModel
    {
        private List<WixParameters> _parameters;

        public ConfirmParametersViewModel()
        {
        }

        /// <summary>
        /// All parameters from Wix
        /// </summary>
        public List<WixParameters> Parameters
        {
            get
            {
                return _parameters;
            }

            set
            {
                _parameters = value;
                // Only reassigning the property notifies; adding to or removing from the same List
                // in place raises nothing.
                PropertyIsChanged("Parameters");
            }
        }
    }
}
