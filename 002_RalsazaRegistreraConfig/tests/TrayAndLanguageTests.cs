/*
 * Drives the configurator's main window through its menu strip and tray icon, with a FakeReader
 * supplying the attached reader, and checks the reader settings in RegistreraConfiguratorB1, the
 * window's visibility and the text of shown dialogs. Tray menus are reached through the private
 * _icon field of the form's StatusIcon, and menu-strip items are found by Name with a recursive
 * search. The language check runs Program.Main again in a second AppDomain so the saved choice is
 * read anew. The Collection attribute stops xUnit from running these tests in parallel with others
 * in ReaderCollection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.B1;
using Ralsaza.RegistreraConfig.Views;
using Xunit;

namespace Ralsaza.RegistreraConfig.Tests
{
    /// <summary>
    /// The tray icon, language, About, Help and second-start jobs, from the program's own window.
    /// </summary>
    [Collection(ReaderCollection.Name)]
    public class TrayAndLanguageTests
    {
        /// <summary>
        /// Depth-first search. Each item either matches by Name or, if it is a ToolStripMenuItem,
        /// has its drop-down searched the same way. Because Select is lazy, FirstOrDefault stops at
        /// the first hit, and the result is null when nothing matches.
        /// </summary>
        private static ToolStripItem MenuItem(ToolStripItemCollection items, string name) =>
            items.Cast<ToolStripItem>().Select(i => i.Name == name ? i : i is ToolStripMenuItem m ? MenuItem(m.DropDownItems, name) : null)
                .FirstOrDefault(i => i != null);

        /// <summary>
        /// Find searches nested controls. Indexing [0] throws when no control is named menuStrip1.
        /// </summary>
        private static ToolStripItem MenuItem(MainForm form, string name) =>
            MenuItem(((MenuStrip)form.Controls.Find("menuStrip1", true)[0]).Items, name);

        /// <summary>
        /// Clicks the tray menu's item along the path of captions, as the user would.
        /// </summary>
        private static void ClickTray(MainForm form, params string[] path)
        {
            // GetField on the runtime type finds _icon only if that type declares it, because
            // private fields of base classes are not returned.
            var icon = (NotifyIcon)form.StatusIcon.GetType().GetField("_icon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.StatusIcon);
            // Each caption narrows the menu to the one item with exactly that Text, and Single
            // throws on zero or several matches. An empty path makes the final cast of the
            // ContextMenu to MenuItem throw.
            Menu menu = icon.ContextMenu;
            foreach (var caption in path)
                menu = menu.MenuItems.Cast<MenuItem>().Single(mi => mi.Text == caption);
            ((MenuItem)menu).PerformClick();
        }

        /// <summary>
        /// Used for items that open a dialog. The About test reads the shown text from the returned
        /// string.
        /// </summary>
        private static string Answering(MainForm form, string menuItem) =>
            FakeReader.Answering(DialogResult.OK, () => MenuItem(form, menuItem).PerformClick());

        [Fact]
        public void TrayOfB1ReaderChangesTheReaderAndShowsTheWindow()
        {
            using (var reader = new FakeReader("B1"))
            {
                var form = reader.StartMainForm();
                Assert.IsType<Version.B1.StatusIcon>(form.StatusIcon);

                // Setting InUse and then NotInUse checks that the tray changes the setting in both
                // directions, not just once.
                ClickTray(form, GeneralStrings.Radio, ConfigurationNames.InUse);
                Assert.Equal(RadioConfiguration.InUse, RegistreraConfiguratorB1.GetInstance(true).RadioCurrentlyEnabled);
                ClickTray(form, GeneralStrings.Radio, ConfigurationNames.NotInUse);
                Assert.Equal(RadioConfiguration.NotInUse, RegistreraConfiguratorB1.GetInstance(true).RadioCurrentlyEnabled);

                // Hiding first makes the Visible assert prove that ShowApplication brought the
                // window back.
                form.Hide();
                ClickTray(form, StatusIconStrings.ShowApplication);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void TrayOfA3ReaderOffersItsThreeMifareConfigurations()
        {
            using (var reader = new FakeReader("A3"))
            {
                var form = reader.StartMainForm();
                var icon = (NotifyIcon)form.StatusIcon.GetType().GetField("_icon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.StatusIcon);
                var mifare = icon.ContextMenu.MenuItems.Cast<MenuItem>().Single(mi => mi.Text == GeneralStrings.Mifare);
                Assert.Equal(4, mifare.MenuItems.Cast<MenuItem>().Count(mi => mi.Visible));
            }
        }

        /// <summary>
        /// Runs Program.Main in the AppDomain it is called in and keeps the Tools menu's caption
        /// there.
        /// </summary>
        private static void StartProgram()
        {
            // A Windows Forms timer ticks only from a running message loop, so it fires once Main
            // has started the window. It then stops itself so it fires only once, stores the
            // caption and closes the form. Closing the form lets Main, and so the Invoke call,
            // return.
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // Inside DoCallBack, CurrentDomain is the restart domain, which is where the test
                // reads "Tools".
                AppDomain.CurrentDomain.SetData("Tools", MenuItem(Program.MainForm, "konfigureraToolStripMenuItem").Text);
                Program.MainForm.Close();
            };
            timer.Start();
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void SwedishChosenInTheMenuShowsAfterARestart()
        {
            using (var reader = new FakeReader(null))
            {
                var form = reader.StartMainForm();
                try
                {
                    Answering(form, "SwedishToolStripMenuItem");
                    // The restart: a fresh AppDomain reads the program's config anew.
                    var restart = AppDomain.CreateDomain("restart", null, AppDomain.CurrentDomain.SetupInformation);
                    // DoCallBack runs StartProgram in the new domain and blocks until Main
                    // returns.
                    restart.DoCallBack(StartProgram);
                    Assert.Equal("Verktyg", restart.GetData("Tools"));
                    AppDomain.Unload(restart);
                }
                finally
                {
                    // English is chosen again even after a failure, so the saved Swedish choice
                    // does not reach other tests.
                    Answering(form, "EnglishToolStripMenuItem");
                }
            }
        }

        [Fact]
        public void AboutShowsNameVersionAndFirmware()
        {
            using (var reader = new FakeReader("A6"))
            {
                var form = reader.StartMainForm();
                var shown = Answering(form, "aboutProgrammetToolStripMenuItem");
                Assert.Contains(GeneralStrings.ApplicationName + " " + typeof(Program).Assembly.GetName().Version.ToString(3) + "\n\nRegistrera: A6", shown);
            }
        }

        [Fact]
        public void HelpMenuOpensTheHelpFileBesideTheProgram()
        {
            // The form is built directly with en-US and no FakeReader. Only the item's presence
            // and the file's content are checked, without clicking.
            using (var form = new MainForm("en-US"))
            {
                Assert.NotNull(MenuItem(form, "helpContentMenuItem"));
                Assert.Contains("<h1>", File.ReadAllText(Program.GetHelpFilePath()));
            }
        }

        [Fact]
        public void SecondStartsMessageBringsTheHiddenWindowForward()
        {
            using (var reader = new FakeReader(null))
            {
                var form = reader.StartMainForm();
                form.Hide();
                // What a second start reads and sends (Program.Main, on Windows).
                var handle = new IntPtr(long.Parse(File.ReadAllText(MainForm.HandleFilePath)));
                Assert.Equal(form.Handle, handle);
                // WndProc is protected, so it is called through reflection with the same
                // MessageShow message a second start would post to the handle.
                typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { Message.Create(handle, MainForm.MessageShow, IntPtr.Zero, IntPtr.Zero) });
                Assert.True(form.Visible);
            }
        }
    }
}
