/*
 * Reads installer options of the form --name=value from the bootstrapper command line and turns
 * them into engine string variables or MSI extraction requests. Each handler matches its option as
 * a case-insensitive substring, uses only the first matching argument, splits off the value at '='
 * and strips double quotes. The engine is fetched from DIHelper.Container in the constructor, so
 * the container must be configured before this helper is created. HandleDatabaseArguments and
 * HandleIISArguments batch the option-to-variable mappings and are virtual, so a derived helper
 * can change them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ralsaza.Common.Setup.Helpers
{
    public class ArgumentHelper
    {
        private readonly Command _command;
        private readonly Engine _engine;

        public ArgumentHelper(Command command)
        {
            // Resolved here rather than injected, so constructing this helper before the container
            // registers Engine fails.
            _engine = DIHelper.Container.GetInstance<Engine>();
            // Snapshot used only by IsSilent; the HandleArgument overloads re-read the command
            // line on each call.
            Arguments = command.GetCommandLineArgs();
            _command = command;
        }

        /// <summary>
        /// Recomputed on every read rather than cached.
        /// </summary>
        public bool IsSilent => HandleArgument_Silent();

        public bool ShouldDoExtract { get; set; }

        private string[] Arguments { get; set; }

        public void HandleArgument(string currArgument, string msiName, List<string> features)
        {
            var arguments = _command.GetCommandLineArgs();
            // Substring matching means the option can appear anywhere inside an argument, not only
            // at its start.
            if (arguments.Any(s => s.IndexOf("--" + currArgument, StringComparison.CurrentCultureIgnoreCase) > -1))
            {
                // Splitting into at most two parts keeps any later '=' inside the value, e.g.
                // "--x=a=b" yields value "a=b".
                var arg = arguments.First(s => s.IndexOf("--" + currArgument, StringComparison.CurrentCultureIgnoreCase) > -1).Split(new[] {'='}, 2);
                if (arg.Length != 2)
                {
                    // Quits the engine with -1 before throwing, so a bare "--name" with no value
                    // ends the run.
                    _engine.Quit(-1);
                    throw new ArgumentException("Invalid parameter to --" + currArgument);
                }

                // Registers the MSI name with the unquoted value and the feature list for later
                // extraction.
                DIHelper.Container.GetInstance<MsiFileExtractor>().AddMsi((msiName, arg[1].Replace("\"", "")), features);
            }
        }

        public void HandleArgument(string currArgument, string engineVar, string defaultValue)
        {
            var arguments = _command.GetCommandLineArgs();
            if (arguments.Any(s => s.IndexOf("--" + currArgument, StringComparison.CurrentCultureIgnoreCase) > -1))
            {
                var arg = arguments.First(s => s.IndexOf("--" + currArgument, StringComparison.CurrentCultureIgnoreCase) > -1).Split(new[] {'='}, 2);
                // For example "--dbuser=admin" splits into two parts and sets DB_USER to "admin",
                // while "--integratedsecurity" alone gives one part and falls back to "true".
                switch (arg.Length)
                {
                    case 2:
                        _engine.StringVariables[engineVar] = arg[1].Replace("\"", "");
                        return;
                    // An empty default marks the option as requiring a value; this path throws
                    // without calling Quit.
                    case 1 when defaultValue == string.Empty:
                        throw new ArgumentException("Invalid parameter to --" + currArgument);
                    case 1:
                        _engine.StringVariables[engineVar] = defaultValue;
                        return;
                    default:
                        _engine.Quit(-1);
                        throw new ArgumentException("Invalid parameter to --" + currArgument);
                }
            }
        }

        public void HandleArgument_Extract(string[] args, string msiName, List<string> features)
        {
            if (args.Any(s => s.IndexOf("--extract", StringComparison.CurrentCultureIgnoreCase) > -1))
            {
                // Unlike HandleArgument, this split has no limit, so a value containing '=' yields
                // more than two parts and is rejected.
                var arg = args.First(s => s.IndexOf("--extract", StringComparison.CurrentCultureIgnoreCase) > -1).Split(new char[] {'='});
                if (arg.Length != 2)
                {
                    _engine.Quit(-1);
                    throw new ArgumentException("Invalid path parameter to --extract");
                }

                DIHelper.Container.GetInstance<MsiFileExtractor>().AddMsi((msiName, arg[1].Replace("\"", "")), features);
            }
        }


        internal virtual void HandleDatabaseArguments()
        {
            // Each of these four options must carry a value whenever it is present.
            HandleArgument("database", "DB_DATABASE", string.Empty);
            HandleArgument("dbuser", "DB_USER", string.Empty);
            HandleArgument("dbserver", "DB_SERVER", string.Empty);
            HandleArgument("dbpassword", "DB_PASSWORD", string.Empty);
            // Passing the bare flag is enough to turn integrated security on.
            HandleArgument("integratedsecurity", "DB_INTEGRATEDSECURITY", "true");
        }

        internal virtual void HandleIISArguments()
        {
            HandleArgument("webport", "WEB_PORT", string.Empty);
            HandleArgument("virtualdir", "WEB_VD", string.Empty);
            HandleArgument("webAppPool", "WEB_APP_POOL_NAME", string.Empty);
            HandleArgument("website", "WEB_SITE", string.Empty);
        }

        private bool HandleArgument_Silent()
        {
            // Uninstall and a display level of None count as silent even without --silent.
            if (_command.Action == LaunchAction.Uninstall || _command.Display == Display.None || Arguments.Any(s => s.IndexOf("--silent", StringComparison.CurrentCultureIgnoreCase) > -1))
            {
                return true;
            }

            return false;
        }
    }
}
