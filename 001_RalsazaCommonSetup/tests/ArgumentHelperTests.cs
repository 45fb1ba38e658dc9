/*
 * Tests how ArgumentHelper turns command-line options into Burn string variables, queues MSI
 * extraction and decides silent mode. Each test builds a command with Burn.NewCommand and reads
 * the outcome from Burn.Recorder or, for extraction, from the MsiFileExtractor singleton in the
 * setup's container. The recorder and extractor are shared by all tests, so tests run one at a
 * time and QueuedMsis empties the queue after reading it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Ralsaza.Common.Setup.Helpers;
using Xunit;

namespace Ralsaza.Common.Setup.Tests
{
    public class ArgumentHelperTests
    {
        [Fact]
        public void OptionValueAfterFirstEqualsGoesToEngineVariable()
        {
            // The option is written in another case and its quoted value holds a second '=', so
            // the variable gets what follows the first '=', without the quotes: "se=cret".
            new ArgumentHelper(Burn.NewCommand("/norestart --DbPassword=\"se=cret\"")).HandleArgument("dbpassword", "DB_PASSWORD", string.Empty);

            Assert.Equal("se=cret", Burn.Recorder.Variables["DB_PASSWORD"]);
        }

        [Fact]
        public void OptionValueComesFromTheArgumentOfThatOption()
        {
            // With two options on the line, the value comes from the option asked for, not the
            // first one.
            new ArgumentHelper(Burn.NewCommand("--dbserver=SQLDATABASE01 --database=Registrera")).HandleArgument("database", "DB_DATABASE", string.Empty);

            Assert.Equal("Registrera", Burn.Recorder.Variables["DB_DATABASE"]);
        }

        [Fact]
        public void BareOptionTakesDefault()
        {
            // An option with no "=value" gets the default passed as the third argument.
            new ArgumentHelper(Burn.NewCommand("--integratedsecurity")).HandleArgument("integratedsecurity", "DB_INTEGRATEDSECURITY", "true");

            Assert.Equal("true", Burn.Recorder.Variables["DB_INTEGRATEDSECURITY"]);
        }

        [Fact]
        public void BareOptionWithoutDefaultIsRejected()
        {
            var helper = new ArgumentHelper(Burn.NewCommand("--installfolder"));

            // No value on the line and an empty default makes the call throw.
            Assert.Throws<ArgumentException>(() => helper.HandleArgument("installfolder", "INSTALLFOLDER", string.Empty));
        }

        [Fact]
        public void ExtractPathWithEqualsQuitsAndIsRejected()
        {
            var helper = new ArgumentHelper(Burn.NewCommand(null));

            // A target path that holds '=' is expected to throw and to end setup: the last engine
            // call recorded is Quit with -1.
            Assert.Throws<ArgumentException>(() => helper.HandleArgument_Extract(new[] { @"--extract=C:\a=b" }, "Setup.msi", new List<string>()));
            Assert.Equal("Quit -1", Burn.Recorder.Calls[Burn.Recorder.Calls.Count - 1]);
        }

        [Fact]
        public void ExtractQueuesMsiNameThenTargetFolder()
        {
            new ArgumentHelper(Burn.NewCommand(null)).HandleArgument_Extract(new[] { @"--extract=C:\out" }, "Setup.msi", new List<string>());

            // The queued key pairs the msi name with the folder after "--extract=".
            Assert.Equal(new[] { ("Setup.msi", @"C:\out") }, QueuedMsis());
        }

        [Fact]
        public void ExtractOptionPathComesFromThatOption()
        {
            // The path comes from --extract, not from --installfolder, whose value also contains
            // "extract".
            new ArgumentHelper(Burn.NewCommand(@"--installfolder=C:\extract --extract=C:\out")).HandleArgument("extract", "Setup.msi", new List<string>());

            Assert.Equal(new[] { ("Setup.msi", @"C:\out") }, QueuedMsis());
        }

        [Fact]
        public void ExtractPathComesFromTheExtractOption()
        {
            // Arguments before the option, including a value that contains "extract", don't supply
            // the path.
            new ArgumentHelper(Burn.NewCommand(null)).HandleArgument_Extract(new[] { "-log", @"C:\extract.log", @"--extract=C:\out" }, "Setup.msi", new List<string>());

            Assert.Equal(new[] { ("Setup.msi", @"C:\out") }, QueuedMsis());
        }

        /// <summary>
        /// The (msi name, target folder) pairs queued on the setup's MsiFileExtractor, which this
        /// empties.
        /// </summary>
        private static List<(string, string)> QueuedMsis()
        {
            // The extractor type is looked up by name in the setup assembly and resolved from the
            // container, where Burn's static constructor registered it as a singleton.
            object extractor = DIHelper.Container.GetInstance(typeof(DIHelper).Assembly.GetType("Ralsaza.Common.Setup.MsiFileExtractor"));
            // The private dictionary's keys are (msi name, target folder) tuples.
            var queued = (IDictionary)extractor.GetType().GetField("_msiAndFeaturesToInstall", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(extractor);
            var pairs = queued.Keys.Cast<(string, string)>().ToList();
            // Cleared because the singleton keeps its queue across tests.
            queued.Clear();
            return pairs;
        }

        /// <summary>
        /// Silent when --SILENT is given (in any case), when the action is Uninstall or when the
        /// display is None; an ordinary option with Install and full display is not silent.
        /// </summary>
        [Theory]
        [InlineData("--SILENT", LaunchAction.Install, Display.Full, true)]
        [InlineData("", LaunchAction.Uninstall, Display.Full, true)]
        [InlineData("", LaunchAction.Install, Display.None, true)]
        [InlineData("--installfolder=C:\\x", LaunchAction.Install, Display.Full, false)]
        public void SilentOnSilentOptionUninstallOrNoDisplay(string commandLine, LaunchAction action, Display display, bool silent)
        {
            Assert.Equal(silent, new ArgumentHelper(Burn.NewCommand(commandLine, action, display)).IsSilent);
        }
    }
}
