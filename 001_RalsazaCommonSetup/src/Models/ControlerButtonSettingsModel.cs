/*
 * Bindable settings for one controller button: visibility, enabled state, display name, an
 * administrator indicator and the action it triggers. Each settable property raises
 * PropertyIsChanged with its own name on every assignment, even if the value is unchanged.
 * ButtonType is fixed at construction. Click forwards a press of a WPF Button to Button_Click
 * subscribers, passing both this model and the pressed button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ralsaza.Common.Setup.Controller;

namespace Ralsaza.Common.Setup.Models
{
    public class ControlerButtonSettingsModel : PropertyChangedHelper
    {
        private ActionType _actionType;
        private bool _manualHandleButtonEvent;
        /// <summary>
        /// Left at the enum default, which for WPF Visibility is Visible.
        /// </summary>
        private Visibility _visibility;
        /// <summary>
        /// Buttons start enabled, with an empty name and the administrator indicator collapsed.
        /// </summary>
        private bool _isEnabled = true;
        private string _name = "";
        private Visibility _showAdministrator = Visibility.Collapsed;

        /// <summary>
        /// Assigning through the properties raises change notifications during construction as
        /// well.
        /// </summary>
        public ControlerButtonSettingsModel(ButtonType buttonType, bool manualHandleButtonEvent = false,
            ActionType actionType = ActionType.None)
        {
            ButtonType = buttonType;
            ManualHandleButtonEvent = manualHandleButtonEvent;
            ActionType = actionType;
        }

        public event EventHandler<ClickEventEventArgs> Button_Click;

        public ActionType ActionType
        {
            get => _actionType;
            set
            {
                _actionType = value;
                PropertyIsChanged("ActionType");
            }
        }

        public ButtonType ButtonType { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                PropertyIsChanged("IsEnabled");
            }
        }

        public bool ManualHandleButtonEvent
        {
            get => _manualHandleButtonEvent;
            set
            {
                _manualHandleButtonEvent = value;
                PropertyIsChanged("ManualHandleButtonEvent");
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                PropertyIsChanged("Name");
            }
        }

        public Visibility ShowAdministrator
        {
            get => _showAdministrator;
            set
            {
                _showAdministrator = value;
                PropertyIsChanged("ShowAdministrator");
            }
        }

        public Visibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                PropertyIsChanged("Visibility");
            }
        }

        public void Click(Button sender)
        {
            // With no subscribers the click is silently ignored.
            Button_Click?.Invoke(this, new ClickEventEventArgs(this, sender));
        }
    }
}
