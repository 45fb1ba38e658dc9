/*
 * Contract for a setup page that pairs its InstallPageController with its view model.
 */
namespace Ralsaza.Common.Setup.Views
{
    using Controller;
    using ViewModels;

    public interface IPage
    {
        InstallPageController InstallPageController { get; set; }
        BaseViewModel ViewModel { get; set; }
    }
}
