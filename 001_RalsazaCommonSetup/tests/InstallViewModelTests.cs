/*
 * Drives an InstallViewModel through the engine-side interface of its bootstrapper application,
 * the way Burn reports detect and execute progress, and checks the view model's state, return
 * values and error text. Each test gets a new application and view model.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Ralsaza.Common.Setup.Models;
using Ralsaza.Common.Setup.ViewModels;
using Xunit;

namespace Ralsaza.Common.Setup.Tests
{
    public class InstallViewModelTests
    {
        private readonly IBootstrapperApplication _engineSide;
        private readonly InstallViewModel _viewModel;

        public InstallViewModelTests()
        {
            // String tables are loaded first so ErrorMessage holds text rather than a key.
            TranslationSourceTests.Source();
            var application = Burn.NewApplication();
            // Callbacks go through IBootstrapperApplication, the interface Burn calls, which
            // raises the application events the view model listens to.
            _engineSide = application;
            _viewModel = new InstallViewModel(new BootstrapperApplicationModel(application));
        }

        [Fact]
        public void OnlySetupMsiDecidesWhetherProductIsPresent()
        {
            // A package other than Setup.msi leaves the state at Initializing; only Setup.msi's
            // detect result changes it.
            _engineSide.OnDetectPackageComplete("Other.msi", 0, PackageState.Present);
            Assert.Equal(InstallViewModel.InstallState.Initializing, _viewModel.State);

            _engineSide.OnDetectPackageComplete("Setup.msi", 0, PackageState.Absent);
            Assert.Equal(InstallViewModel.InstallState.NotPresent, _viewModel.State);
        }

        [Fact]
        public void FailedPackageCancelsWithUnknownError()
        {
            // A non-zero package status makes the view model answer Cancel and set the generic
            // error text.
            Assert.Equal(Result.Cancel, _engineSide.OnExecutePackageComplete("Setup.msi", 1603, ApplyRestart.None, 0));
            Assert.Equal("An unknown error occurred during the installation.", _viewModel.ErrorMessage);
        }

        [Fact]
        public void CancelledInstallStopsNextPackage()
        {
            // Once the state is Cancelled, the next package's begin is answered with Cancel.
            _viewModel.State = InstallViewModel.InstallState.Cancelled;

            Assert.Equal(Result.Cancel, _engineSide.OnExecutePackageBegin("Setup.msi", true));
        }
    }
}
