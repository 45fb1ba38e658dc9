/*
 * Mirrors WiX Burn bootstrapper engine events into bindable properties for an install progress
 * display. The constructor stores the model and subscribes eight handlers to its
 * BootstrapperApplication. Each handler copies fields from its event arguments into properties,
 * and their setters call PropertyIsChanged so a bound view refreshes. Planning events fill
 * PackageCount and the per-package plan states, cache and execute events fill counts and
 * percentages, and any progress event clears IsIndeterminate. The files-in-use handler is the only
 * one that writes back to the engine, through e.Result; the others only read from their event
 * arguments.
 */
using Ralsaza.Common.Setup.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Security.AccessControl;
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace Ralsaza.Common.Setup.ViewModels
{
    public class InstallProgressViewModel : BaseViewModel
    {
        private bool _abortInstallation;
        /// <summary>
        /// Starts true so a bound bar stays indeterminate until the first progress event; nothing
        /// in this class sets it back to true.
        /// </summary>
        private bool _isIndeterminate = true;
        private string _message = "";
        private bool _continueInstallation;
        private ActionState _execute;
        private InstallMessage _messageType = InstallMessage.Info;
        private string _packageId = "";
        private string _packageOrContainerId = "";
        private string _payloadId = "";
        private long _progress;
        private int _progressPercentage;
        private int _packageCount;
        private int _overallPercentage;
        private RequestState _requested;
        private Result _result;
        private ActionState _rollback;
        private PackageState _state;
        private int _status;
        private bool _suspendInstallation;
        private long _total;

        /// <summary>
        /// Constructor how setup stage viewmodel list
        /// </summary>
        /// <param name="model"></param>
        public InstallProgressViewModel(BootstrapperApplicationModel model)
        {
            // Must be assigned before WireUpEventHandlers, which dereferences it to reach the
            // BootstrapperApplication.
            BootstrapperApplicationModel = model;

            // The handlers are not detached anywhere in this class, so the bootstrapper
            // application keeps this instance reachable as long as it holds the subscriptions.
            WireUpEventHandlers();
        }

        public static Dispatcher BootstrapperDispatcher
        {
            get;
            private set;
        }

        public bool AbortInstallation
        {
            get
            {
                return this._abortInstallation;
            }
            set
            {
                // Setters compare before assigning, so writing the same value again raises no
                // PropertyIsChanged; IsIndeterminate and Result skip this check and notify on
                // every assignment.
                if (this._abortInstallation != value)
                {
                    this._abortInstallation = value;
                    this.PropertyIsChanged("AbortInstallation");
                }
            }
        }

        public BootstrapperApplicationModel BootstrapperApplicationModel
        {
            get;
            private set;
        }

        public bool ContinueInstallation
        {
            get
            {
                return this._continueInstallation;
            }
            set
            {
                if (this._continueInstallation != value)
                {
                    this._continueInstallation = value;
                    this.PropertyIsChanged("ContinueInstallation");
                }
            }
        }

        public ActionState Execute
        {
            get
            {
                return this._execute;
            }
            set
            {
                if (this._execute != value)
                {
                    this._execute = value;
                    this.PropertyIsChanged("Execute");
                }
            }
        }

        public bool IsIndeterminate
        {
            get
            {
                return _isIndeterminate;
            }
            set
            {
                // Set to false by each of the three progress handlers, so it raises a notification
                // on every progress event even though the value stops changing after the first.
                _isIndeterminate = value;
                this.PropertyIsChanged("IsIndeterminate");
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    this.PropertyIsChanged("Message");
                }
            }
        }

        public InstallMessage MessageType
        {
            get
            {
                return _messageType;
            }
            set
            {
                if (_messageType != value)
                {
                    _messageType = value;
                    this.PropertyIsChanged("MessageType");
                }
            }
        }

        /// <summary>
        /// Written by both ExecuteProgress and ApplyProgress, so it shows whichever of those two
        /// events arrived last.
        /// </summary>
        public int OverallPercentage
        {
            get
            {
                return _overallPercentage;
            }
            set
            {
                if (_overallPercentage != value)
                {
                    _overallPercentage = value;
                    this.PropertyIsChanged("OverallPercentage");
                }
            }
        }

        public int PackageCount
        {
            get
            {
                return _packageCount;
            }
            set
            {
                if (_packageCount != value)
                {
                    _packageCount = value;
                    this.PropertyIsChanged("PackageCount");
                }
            }
        }

        /// <summary>
        /// Written by ExecuteProgress, ExecuteMsiMessage and PlanPackageComplete, so it names the
        /// package of the most recent of those events rather than one fixed package.
        /// </summary>
        public string PackageId
        {
            get
            {
                return _packageId;
            }
            set
            {
                if (_packageId != value)
                {
                    _packageId = value;
                    this.PropertyIsChanged("PackageId");
                }
            }
        }

        public string PackageOrContainerId
        {
            get
            {
                return _packageOrContainerId;
            }
            set
            {
                if (_packageOrContainerId != value)
                {
                    _packageOrContainerId = value;
                    this.PropertyIsChanged("PackageOrContainerId");
                }
            }
        }

        public string PayloadId
        {
            get
            {
                return _payloadId;
            }
            set
            {
                if (_payloadId != value)
                {
                    _payloadId = value;
                    this.PropertyIsChanged("PayloadId");
                }
            }
        }

        /// <summary>
        /// Copied from cache acquisition together with Total; the fraction done is Progress divided
        /// by Total, so 512 of 2048 is a quarter.
        /// </summary>
        public long Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                if (_progress != value)
                {
                    _progress = value;
                    this.PropertyIsChanged("Progress");
                }
            }
        }

        /// <summary>
        /// Like OverallPercentage, filled by both ExecuteProgress and ApplyProgress, so the last of
        /// those two events wins.
        /// </summary>
        public int ProgressPercentage
        {
            get
            {
                return _progressPercentage;
            }
            set
            {
                if (_progressPercentage != value)
                {
                    _progressPercentage = value;
                    this.PropertyIsChanged("ProgressPercentage");
                }
            }
        }

        public RequestState Requested
        {
            get
            {
                return _requested;
            }
            set
            {
                if (_requested != value)
                {
                    _requested = value;
                    this.PropertyIsChanged("Requested");
                }
            }
        }

        public Result Result
        {
            get
            {
                return _result;
            }
            set
            {
                // Notifies on each assignment; CacheAcquireProgress, ExecuteProgress,
                // ApplyProgress, ExecuteMsiMessage and PlanBegin copy e.Result here, so it holds
                // the value from whichever of them ran last. Setting it does not reach the engine.
                _result = value;
                this.PropertyIsChanged("Result");
            }
        }

        public ActionState Rollback
        {
            get
            {
                return _rollback;
            }
            set
            {
                if (_rollback != value)
                {
                    _rollback = value;
                    this.PropertyIsChanged("Rollback");
                }
            }
        }

        public PackageState State
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    this.PropertyIsChanged("State");
                }
            }
        }

        /// <summary>
        /// Shared by CacheComplete and PlanPackageComplete, so it holds the status code from
        /// whichever of the two ran last.
        /// </summary>
        public int Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    this.PropertyIsChanged("Status");
                }
            }
        }

        public bool SuspendInstallation
        {
            get
            {
                return this._suspendInstallation;
            }
            set
            {
                if (this._suspendInstallation != value)
                {
                    this._suspendInstallation = value;
                    this.PropertyIsChanged("SuspendInstallation");
                }
            }
        }

        public long Total
        {
            get
            {
                return _total;
            }
            set
            {
                if (_total != value)
                {
                    _total = value;
                    this.PropertyIsChanged("Total");
                }
            }
        }

        /// <summary>
        /// Copies payload acquisition counts and the payload id; e.Result is only read here, so
        /// this handler never changes what the engine does next.
        /// </summary>
        protected void CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            Total = e.Total;
            Progress = e.Progress;
            PayloadId = e.PayloadId;
            IsIndeterminate = false;
            Result = e.Result;
        }

        /// <summary>
        /// Per-package execute progress: ProgressPercentage is for the current package and
        /// OverallPercentage for the whole run, both taken as supplied by the engine.
        /// </summary>
        protected void ExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            ProgressPercentage = e.ProgressPercentage;
            OverallPercentage = e.OverallPercentage;
            PackageId = e.PackageId;
            IsIndeterminate = false;
            Result = e.Result;
        }
         
        /// <summary>
        /// Overall progress without a package id, so PackageId keeps the value set by an earlier
        /// event.
        /// </summary>
        private void ApplyProgress(object sender, ProgressEventArgs e)
        {
            OverallPercentage = e.OverallPercentage;
            ProgressPercentage = e.ProgressPercentage;
            Result = e.Result;
            IsIndeterminate = false;
        }

        /// <summary>
        /// Keeps only the status code; PayloadId, Progress and Total stay as the last acquisition
        /// event left them.
        /// </summary>
        private void CacheComplete(object sender, CacheCompleteEventArgs e)
        {
            Status = e.Status;
        }

        /// <summary>
        /// Lists every locked file on its own line after a header and asks the user; any answer
        /// other than OK sets e.Result to Cancel for the engine, while OK leaves e.Result as it
        /// arrived. Two files give the header plus two " - " lines.
        /// </summary>
        private void EventProviderOnExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
        {
            var messageBuilder = new StringBuilder("The following files are in use. Please close the applications that are using them.\n");

            // An empty e.Files shows only the header line, and the OK or Cancel choice still
            // applies.
            foreach (string file in e.Files)
            {
                messageBuilder.AppendLine(" - " + file);
            }

            // Show applications that are using them 
            if (MessageBox.Show(messageBuilder.ToString(), "Files In Use", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) != MessageBoxResult.OK)
            {
                e.Result = Result.Cancel;
            }
        }

        /// <summary>
        /// Each MSI message replaces the previous one instead of being appended, so Message shows
        /// only the latest text and its InstallMessage type.
        /// </summary>
        private void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            Message = e.Message;
            MessageType = e.MessageType;
            PackageId = e.PackageId;
            Result = e.Result;
        }

        /// <summary>
        /// Stores how many packages the plan covers.
        /// </summary>
        private void PlanBegin(object sender, PlanBeginEventArgs e)
        {
            PackageCount = e.PackageCount;
            Result = e.Result;
        }

        /// <summary>
        /// Copies one package's plan outcome; because these are single values, only the most
        /// recently planned package stays visible after planning.
        /// </summary>
        private void PlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
            Execute = e.Execute;
            PackageId = e.PackageId;
            Requested = e.Requested;
            Rollback = e.Rollback;
            State = e.State;
            Status = e.Status;
        }

        /// <summary>
        /// Attaches one handler to each of the eight engine events; the constructor calls this
        /// once, and a second call would subscribe every handler again and double each update.
        /// </summary>
        private void WireUpEventHandlers()
        {
            BootstrapperApplicationModel.BootstrapperApplication.ExecuteProgress += new EventHandler<ExecuteProgressEventArgs>(ExecuteProgress);
            BootstrapperApplicationModel.BootstrapperApplication.CacheAcquireProgress += new EventHandler<CacheAcquireProgressEventArgs>(CacheAcquireProgress);
            BootstrapperApplicationModel.BootstrapperApplication.ExecuteMsiMessage += new EventHandler<ExecuteMsiMessageEventArgs>(ExecuteMsiMessage);
            BootstrapperApplicationModel.BootstrapperApplication.PlanBegin += new EventHandler<PlanBeginEventArgs>(PlanBegin);
            BootstrapperApplicationModel.BootstrapperApplication.PlanPackageComplete += new EventHandler<PlanPackageCompleteEventArgs>(PlanPackageComplete);
            BootstrapperApplicationModel.BootstrapperApplication.Progress += new EventHandler<ProgressEventArgs>(ApplyProgress);
            BootstrapperApplicationModel.BootstrapperApplication.CacheComplete += new EventHandler<CacheCompleteEventArgs>(CacheComplete);
            BootstrapperApplicationModel.BootstrapperApplication.ExecuteFilesInUse += new EventHandler<ExecuteFilesInUseEventArgs>(EventProviderOnExecuteFilesInUse);
        }
    }

}
