using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Ralsaza.RegistreraConfig.Tests
{
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ReaderCollection
    {
        public const string Name = "reader";
    }

    /// <summary>
    /// Plugs the reader stand-in (stubs/AtUsbHid, stubs/System.Management) in with the given
    /// firmware ("A3", "A6", "B1", "old"), or leaves it unplugged for null, and unplugs it on Dispose.
    /// </summary>
    public sealed class FakeReader : IDisposable
    {
        public readonly string DeviceFile = Path.Combine(Path.GetTempPath(), "registrera-test-device-" + Guid.NewGuid());
        public readonly string CardFile = Path.Combine(Path.GetTempPath(), "registrera-test-card-" + Guid.NewGuid());

        public FakeReader(string firmware)
        {
            // A newly plugged reader gets new configurators, as at a program start.
            foreach (var type in new[] { typeof(Version.A3.RegistreraConfiguratorA3), typeof(Version.A6.RegistreraConfiguratorA6), typeof(Version.B1.RegistreraConfiguratorB1) })
                type.GetField("_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Environment.SetEnvironmentVariable("REGISTRERA_STUB_DEVICE", DeviceFile);
            Environment.SetEnvironmentVariable("REGISTRERA_STUB_CARD", CardFile);
            if (firmware != null)
                Plug(firmware);
        }

        public void Plug(string firmware) => File.WriteAllText(DeviceFile, firmware + "\n");

        public void Unplug() => File.Delete(DeviceFile);

        private Views.MainForm _form;

        /// <summary>
        /// Starts the main form as Program does and shows it; Dispose closes it and stops its
        /// device timer and tray icon, which would otherwise outlive it in the test process.
        /// </summary>
        public Views.MainForm StartMainForm()
        {
            Program.MainForm = _form = new Views.MainForm("en-US");
            _form.Show();
            Application.DoEvents();
            return _form;
        }

        /// <summary>
        /// Runs the action and answers every modal dialog it opens; returns the dialogs' titles
        /// and texts.
        /// </summary>
        public static string Answering(DialogResult answer, Action action)
        {
            var shown = "";
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown += dialog.Text + "|" + string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text));
                        dialog.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        public void Dispose()
        {
            if (_form != null)
            {
                ((Timer)typeof(Views.MainForm).GetField("_FindDeviceTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(_form))?.Dispose();
                _form.StatusIcon?.Dispose();
                _form.Dispose();
            }
            Unplug();
            File.Delete(CardFile);
        }
    }
}
