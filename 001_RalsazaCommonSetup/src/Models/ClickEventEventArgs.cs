using System;
using System.Windows.Controls;

namespace Ralsaza.Common.Setup.Models
{
    /// <summary>
    /// A wizard-button click: the button's model and the WPF button that was clicked.
    /// </summary>
    public class ClickEventEventArgs : EventArgs
    {
        public ClickEventEventArgs(ControlerButtonSettingsModel sender, Button control)
        {
            Sender = sender;
            Control = control;
        }

        public ClickEventEventArgs(ControlerButtonSettingsModel sender, ClickEventEventArgs e) : this(sender, e.Control)
        {
        }

        public ControlerButtonSettingsModel Sender { get; }

        public Button Control { get; }
    }
}
