namespace Ralsaza.Common.Setup.ViewModels
{
    /// <summary>
    /// Holds no state; it adds only a distinct type over BaseViewModel.
    /// </summary>
    public class UninstallRepairViewModel : BaseViewModel
    {
        public UninstallRepairViewModel()
        {
        }
    }
}
