/*
 * Checks that BootstrapperApplicationModel passes variables, plan and apply through to the engine,
 * using Burn's recording engine.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Ralsaza.Common.Setup.Models;
using Xunit;

namespace Ralsaza.Common.Setup.Tests
{
    public class BootstrapperApplicationModelTests
    {
        [Fact]
        public void SetBurnVariableSetsEngineStringVariable()
        {
            new BootstrapperApplicationModel(Burn.NewApplication()).SetBurnVariable("WEB_PORT", "8080");

            Assert.Equal("8080", Burn.Recorder.Variables["WEB_PORT"]);
        }

        [Fact]
        public void PlanAndApplyRunOnTheEngine()
        {
            var model = new BootstrapperApplicationModel(Burn.NewApplication());
            // Calls is shared by all tests, so it is emptied before the calls under test.
            Burn.Recorder.Calls.Clear();

            model.PlanAction(LaunchAction.Repair);
            model.ApplyAction();

            // Apply is recorded with its window handle; no window was set, so IntPtr.Zero prints
            // as 0.
            Assert.Equal(new[] { "Plan Repair", "Apply 0" }, Burn.Recorder.Calls);
        }
    }
}
