using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ralsaza.Common.Setup.Models
{
    /// <summary>
    /// Wraps the Burn engine for the UI: string variables, the window that owns Burn's UI, plan and
    /// apply. FinalResult is the status of the last apply and becomes the exit code.
    /// </summary>
    public class BootstrapperApplicationModel
    {
        private IntPtr _hwnd = IntPtr.Zero;

        public BootstrapperApplicationModel(BootstrapperApplication bootstrapperApplication)
        {
            BootstrapperApplication = bootstrapperApplication;
        }

        public BootstrapperApplication BootstrapperApplication { get; }

        public int FinalResult { get; set; }

        public void SetBurnVariable(string name, string value)
        {
            BootstrapperApplication.Engine.StringVariables[name] = value;
        }

        /// <summary>
        /// A page that is not in a window gives null, and apply then runs without an owner window.
        /// </summary>
        public void SetWindowHandle(Window view)
        {
            _hwnd = view == null ? IntPtr.Zero : new WindowInteropHelper(view).Handle;
        }

        public void PlanAction(LaunchAction action)
        {
            BootstrapperApplication.Engine.Plan(action);
        }

        public void ApplyAction()
        {
            BootstrapperApplication.Engine.Apply(_hwnd);
        }
    }
}
