using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig
{
    internal static class Program
    {
        private const string HelpFileName = "Help.html";

        /// <summary>
        /// Set by the command-line switch /debug: every frame written to and read from Registrera
        /// is printed.
        /// </summary>
        public static bool DebugLogging { get; private set; }

        /// <summary>
        /// The running main form.
        /// </summary>
        public static Views.MainForm MainForm { get; internal set; }

        public static string GetHelpFilePath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HelpFileName);
        }

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [STAThread]
        private static void Main(string[] args)
        {
            // A second start brings the running one forward, through the window handle that its
            // main form left in HandleFilePath, and ends. Only Windows delivers a window message to
            // another process; a stale handle fails to post and the program starts as usual.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && File.Exists(Views.MainForm.HandleFilePath)
                && PostMessage(new IntPtr(long.Parse(File.ReadAllText(Views.MainForm.HandleFilePath))), Views.MainForm.MessageShow, IntPtr.Zero, IntPtr.Zero))
                return;
            DebugLogging = Array.Exists(args, a => string.Equals(a, "/debug", StringComparison.OrdinalIgnoreCase));
            // The language chosen in the Help menu is saved under appSettings and used from the
            // next start.
            var culture = ConfigurationManager.AppSettings["Culture"] ?? "en-US";
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm = new Views.MainForm(culture);
            Application.Run(MainForm);
            // Takes the tray icon away before the end; left to its finalizer, Mono's tray throws
            // once the display connection is closed.
            MainForm.StatusIcon?.Dispose();
        }
    }
}
