/*
 * Holds whether the license was accepted and raises a change notification on every assignment so
 * bound controls refresh.
 */
namespace Ralsaza.Common.Setup.ViewModels
{
    public class LicensViewModel : BaseViewModel
    {
        private bool _acceptLicens;

        public LicensViewModel()
        {
        }

        public bool AcceptLicens
        {
            get => _acceptLicens;
            set
            {
                _acceptLicens = value;
                PropertyIsChanged(nameof(AcceptLicens));
            }
        }
    }
}
