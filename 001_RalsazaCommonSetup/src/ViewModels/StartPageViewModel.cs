/*
 * Adds no state or behavior beyond BaseViewModel; only an empty constructor.
 */
namespace Ralsaza.Common.Setup.ViewModels
{
    public class StartPageViewModel : BaseViewModel
    {
        public StartPageViewModel()
        {
        }
    }
}
