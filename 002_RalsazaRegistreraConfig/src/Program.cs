using System;
using System.Configuration;
using System.Globalization;
using System.IO;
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

        [STAThread]
        private static void Main(string[] args)
        {
            DebugLogging = Array.Exists(args, a => string.Equals(a, "/debug", StringComparison.OrdinalIgnoreCase));
            // The language chosen in the Tools menu is saved under appSettings and used from the
            // next start.
            var culture = ConfigurationManager.AppSettings["Culture"] ?? "en-US";
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm = new Views.MainForm(culture);
            Application.Run(MainForm);
        }
    }
}
