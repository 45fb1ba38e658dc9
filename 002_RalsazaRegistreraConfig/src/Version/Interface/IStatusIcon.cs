/*
 * Contract for a disposable status icon that can refresh its displayed texts.
 */
using Ralsaza.RegistreraConfig.Version.Interface;
using System;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Version.Interface
{
    public interface IStatusIcon : IDisposable
    {
        void UpdateTexts();
    }
}
