/*
 * Follows the bootstrapper engine's events for one install run and exposes progress, state and
 * errors to the view. The constructor stores the model, sets State to Initializing and subscribes
 * the handlers. Detecting the "Setup.msi" package sets State to Present or NotPresent, and
 * ApplyBegin sets it to Applying. Whenever State is Cancelled, the execute handlers answer the
 * engine with Result.Cancel. ApplyComplete records the final status in the model and passes it on
 * through ApplyCompleteHandler.
 */
using Ralsaza.Common.Setup.Helpers;
using Ralsaza.Common.Setup.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Threading;
using WpfLocalization;
using Engine = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine;
using ErrorEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs;

namespace Ralsaza.Common.Setup.ViewModels
{
    public class InstallViewModel : BaseViewModel
    {
        /// <summary>
        /// Cancelled is never assigned in this class. The handlers only test for it.
        /// </summary>
        public enum InstallState
        {
            Initializing,
            Present,
            NotPresent,
            Applying,
            Cancelled
        }

        public readonly BootstrapperApplicationModel BootstrapperApplicationModel;

        /// <summary>
        /// This public delegate is called by ApplyCompleteEvent with the engine's status and
        /// restart value. Nothing is called when it is null.
        /// </summary>
        public EventHandler<ApplyCompleteEventArgs> ApplyCompleteHandler;

        private int _overallPercentage;
        private string _packageOrContainerId;
        private object _pageContent;
        private int _progressPercentage;
        private InstallState _state;

        private bool _suspendInstallation;
        private string _title;

        /// <summary>
        /// A package ID is compared with this value, case-sensitively, to decide whether detection
        /// results update State.
        /// </summary>
        private string MSI_FILE_NAME = "Setup.msi";
        private string _errorMessage = "";
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                PropertyIsChanged(nameof(ErrorMessage));
            }
        }
        /// <summary>
        /// True once an error message holding any non-whitespace text has been stored, either by
        /// Error or by a failed package.
        /// </summary>
        public bool HasError => !string.IsNullOrWhiteSpace(_errorMessage);

        public InstallViewModel(BootstrapperApplicationModel model)
        {
            BootstrapperApplicationModel = model;
            State = InstallState.Initializing;
            WireUpEventHandlers();
        }

        /// <summary>
        /// These setters raise a notification only when the value actually changes.
        /// </summary>
        public int OverallPercentage
        {
            get => _overallPercentage;

            set
            {
                if (_overallPercentage != value)
                {
                    _overallPercentage = value;
                    PropertyIsChanged(nameof(OverallPercentage));
                }
            }
        }

        public string PackageOrContainerId
        {
            get => _packageOrContainerId;

            set
            {
                if (_packageOrContainerId != value)
                {
                    _packageOrContainerId = value;
                    PropertyIsChanged(nameof(PackageOrContainerId));
                }
            }
        }

        public object PageContent
        {
            get => _pageContent;
            set
            {
                _pageContent = value;
                PropertyIsChanged(nameof(PageContent));
            }
        }

        public int ProgressPercentage
        {
            get => _progressPercentage;

            set
            {
                if (_progressPercentage != value)
                {
                    _progressPercentage = value;
                    PropertyIsChanged(nameof(ProgressPercentage));
                }
            }
        }

        public InstallState State
        {
            get => _state;

            set
            {
                if (_state != value)
                {
                    _state = value;
                    PropertyIsChanged(nameof(State));
                }
            }
        }

        public bool SuspendInstallation
        {
            get => _suspendInstallation;

            set
            {
                if (_suspendInstallation != value)
                {
                    _suspendInstallation = value;
                    PropertyIsChanged(nameof(SuspendInstallation));
                }
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                PropertyIsChanged(nameof(Title));
            }
        }

        public IntPtr ViewWindowHandle { get; set; }

        protected void ApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            State = InstallState.Applying;
        }

        /// <summary>
        /// FinalResult is stored on the model before the handler is raised, so handler code can
        /// already read it.
        /// </summary>
        protected void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            BootstrapperApplicationModel.FinalResult = e.Status;
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard,
                $"@ApplyComplete Result={e.Result} Status={e.Status} Restart={e.Restart}");
            ApplyCompleteEvent(e.Status, e.Restart);
        }

        protected void CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            ProgressPercentage = e.OverallPercentage;
        }

        /// <summary>
        /// Detection results for any other package are logged but leave State unchanged. The second
        /// log line shows the State after the comparison.
        /// </summary>
        protected void DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, $"DetectPackageComplete: {e.State} - PackageId: {e.PackageId} FileName:{MSI_FILE_NAME}  State:{State}");
            if (e.PackageId.Equals(MSI_FILE_NAME, StringComparison.InvariantCulture))
            {
                State = e.State == PackageState.Present ? InstallState.Present : InstallState.NotPresent;
            }
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, $"DetectPackageComplete2: {e.State} - PackageId: {e.PackageId} FileName:{MSI_FILE_NAME} State:{State}");
        }

        protected void ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, $"ExecutePackageBegin {e.ShouldExecute}");
            if (State == InstallState.Cancelled)
            {
                e.Result = Result.Cancel;
            }
        }

        /// <summary>
        /// A nonzero package status cancels the run and sets a localized generic error, whether or
        /// not the user cancelled.
        /// </summary>
        protected void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard,
                $"ExecutePackageComplete {e.Result}");
            if (State == InstallState.Cancelled)
            {
                e.Result = Result.Cancel;
            }

            if (e.Status != 0)
            {
                ErrorMessage = TranslationSource.Instance["Ralsaza.Common.Setup.Strings.ErrorMessages.UnknownError"];
                e.Result = Result.Cancel;
            }
        }

        /// <summary>
        /// While SuspendInstallation is true, this handler polls every 10 ms and holds up the
        /// engine's progress callback until another thread clears the flag. Only then is State
        /// checked: Cancelled aborts the run, and any other state lets it continue.
        /// </summary>
        protected void ExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            ProgressPercentage = e.ProgressPercentage;
            OverallPercentage = e.OverallPercentage;

            if (this.SuspendInstallation)
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, $"Canceling installation {e.Result}");

                while (this.SuspendInstallation)
                {
                    Thread.Sleep(10);
                }

                if (State == InstallState.Cancelled)
                {
                    e.Result = Result.Cancel;
                }
            }
        }

        /// <summary>
        /// Nothing is changed here. A cancelled state is only written to the log.
        /// </summary>
        protected void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            if (State == InstallState.Cancelled)
            {
                DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Standard, "PlanComplete Canceled");
                return;
            }
        }

        private void ApplyCompleteEvent(int status, ApplyRestart applyRestart)
        {
            ApplyCompleteHandler?.Invoke(this, new ApplyCompleteEventArgs(status, applyRestart));
        }

        /// <summary>
        /// Storing the engine's message makes HasError true, and the message is also logged at
        /// Error level.
        /// </summary>
        private void Error(object sender, ErrorEventArgs e)
        {
            ErrorMessage = e.ErrorMessage;
            DIHelper.Container.GetInstance<Engine>().Log(LogLevel.Error, "@Error " + e.ErrorMessage);
        }

        /// <summary>
        /// These subscriptions run once from the constructor. ApplyComplete reaches listeners only
        /// through ApplyCompleteHandler.
        /// </summary>
        private void WireUpEventHandlers()
        {
            BootstrapperApplicationModel.BootstrapperApplication.DetectPackageComplete +=
                DetectPackageComplete;
            BootstrapperApplicationModel.BootstrapperApplication.PlanComplete += PlanComplete;
            BootstrapperApplicationModel.BootstrapperApplication.ApplyComplete += ApplyComplete;
            BootstrapperApplicationModel.BootstrapperApplication.ApplyBegin += ApplyBegin;
            BootstrapperApplicationModel.BootstrapperApplication.ExecutePackageBegin += ExecutePackageBegin;
            BootstrapperApplicationModel.BootstrapperApplication.ExecutePackageComplete += ExecutePackageComplete;
            BootstrapperApplicationModel.BootstrapperApplication.Error += Error;
            BootstrapperApplicationModel.BootstrapperApplication.ExecuteProgress += ExecuteProgress;
        }
    }
}
