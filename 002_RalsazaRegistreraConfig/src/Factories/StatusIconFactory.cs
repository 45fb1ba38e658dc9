using Ralsaza.RegistreraConfig.Views;
using System;
using model = Ralsaza.RegistreraConfig.Version;

namespace Ralsaza.RegistreraConfig.Factories
{
    public static class StatusIconFactory
    {
        /// <summary>
        /// Picks the icon type by version and replaces the form's status icon only when it is of
        /// another type, disposing the old one first. It returns whatever icon the form ends up
        /// holding.
        /// </summary>
        public static IDisposable Create(MainForm mainForm)
        {
            // A missing version means no device is connected, so the no-device icon is shown.
            if (string.IsNullOrEmpty(mainForm.RegistreraVersion))
            {
                HandleAnyConfigVersionDefaultIcon(mainForm);
            }
            else if (mainForm.RegistreraVersion.CompareTo("A3") <= 0)
            {
                HandleA3(mainForm);
            }
            // "B1" compares above "A6" and "A7"; it is kept out of those branches so that it
            // reaches its own, as in RegistreraConfiguratorFactory.
            else if (mainForm.RegistreraVersion != "B1" && mainForm.RegistreraVersion.CompareTo("A6") >= 0)
            {
                HandleA6(mainForm);
            }
			else if (mainForm.RegistreraVersion != "B1" && mainForm.RegistreraVersion.CompareTo("A7") >= 0)
            {
                HandleA6(mainForm);
            }
            else if (mainForm.RegistreraVersion.CompareTo("B1") >= 0)
            {
                HandleB1(mainForm);
            }
			else
			{
				HandleAnyConfigVersionDefaultIcon(mainForm);
			}
			return mainForm.StatusIcon;
        }

        private static void HandleA3(MainForm mainForm)
        {
            // Leaves an icon of this type in place instead of rebuilding it each call.
            if (mainForm.StatusIcon is model.A3.StatusIcon)
                return;
            // Disposes the old icon before replacing it, so two icons are never live on the form
            // at once.
            mainForm.StatusIcon?.Dispose();
            mainForm.StatusIcon = new model.A3.StatusIcon(mainForm);
        }

        private static void HandleA6(MainForm mainForm)
        {
            // Leaves an icon of this type in place instead of rebuilding it each call.
            if (mainForm.StatusIcon is model.A6.StatusIcon)
                return;
            mainForm.StatusIcon?.Dispose();
            mainForm.StatusIcon = new model.A6.StatusIcon(mainForm);
        }

        private static void HandleB1(MainForm mainForm)
        {
            // Leaves an icon of this type in place instead of rebuilding it each call.
            if (mainForm.StatusIcon is model.B1.StatusIcon)
                return;
            mainForm.StatusIcon?.Dispose();
            mainForm.StatusIcon = new model.B1.StatusIcon(mainForm);
        }

        private static void HandleAnyConfigVersionDefaultIcon(MainForm mainForm)
        {
            // Leaves an existing no-device icon in place instead of rebuilding it each call.
            if (mainForm.StatusIcon == null || mainForm.StatusIcon.GetType() != typeof(model.StatusIconNoDevice))
            {
                HandleNoDevice(mainForm);
            }
        }

        private static void HandleNoDevice(MainForm mainForm)
        {
            mainForm.StatusIcon?.Dispose();
            mainForm.StatusIcon = new model.StatusIconNoDevice(mainForm);
        }
    }
}
