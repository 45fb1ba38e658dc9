/*
 * Panel contract that signals edits through DataChanged, reports whether its key is valid, and
 * supplies copy data.
 */
using System;

namespace Ralsaza.RegistreraConfig.Views.Panels
{
    public interface ICopyPanel
    {
        event EventHandler DataChanged;
        bool KeyIsOk { get; }

        global::Ralsaza.RegistreraConfig.Version.CopyMfDataBase GetCopyData();
        bool ShouldSendConfigData { get; }
    }
}
