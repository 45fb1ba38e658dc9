/*
 * Runs the program's own main window, configurators and communicator against FakeReader, checking
 * status texts and what a new configurator reads back. The tests cover start-up, sending, reset,
 * configuration cards, plugging and unplugging, recovery of the device search, factory choice,
 * packet framing and NAK mapping. The tests that touch the reader share FakeReader's collection,
 * so xUnit runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Communication;
using Ralsaza.RegistreraConfig.Factories;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views;
using Xunit;

namespace Ralsaza.RegistreraConfig.Tests
{
    /// <summary>
    /// The main window's jobs against the reader stand-in, from the program's own form,
    /// configurators and communicator.
    /// </summary>
    [Collection(ReaderCollection.Name)]
    public class ReaderJobsTests
    {
        /// <summary>
        /// Builds a new configurator through the factory, so its values come from the reader and
        /// not from the objects the form holds.
        /// </summary>
        private static IRegistreraConfigurator Reread(string firmware) =>
            RegistreraConfiguratorFactory.Create(firmware, true);

        private static string StatusOf(MainForm form) => form.Controls.Find("lblStatus", true)[0].Text;

        private static bool ToolsEnabled(MainForm form) => ((MenuStrip)form.Controls.Find("menuStrip1", true)[0]).Items[0].Enabled;

        /// <summary>
        /// Polls for up to 8 seconds, pumping messages so the form's device timer can tick. It
        /// never fails by itself; the assertion after it does.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(8);
            while (!condition() && DateTime.Now < until)
                Application.DoEvents();
        }

        /// <summary>
        /// Finds the radio button in group box "gb" + group whose NameId has the given id. Single
        /// throws if none or more than one match.
        /// </summary>
        private static RadioButton Option(Control form, string group, string id) =>
            form.Controls.Find("gb" + group, true)[0].Controls.OfType<RadioButton>().Single(rb => ((NameId)rb.Tag).Id == id);

        [Theory]
        [InlineData("A3", "STD")]
        [InlineData("A6", "CMB")]
        [InlineData("B1", "CMB")]
        public void StartWithReaderLoadsItsConfiguration(string firmware, string functionMode)
        {
            // A3 starts in STD and A6 and B1 in CMB, each with EM set to NOT and the first menu
            // item enabled.
            using (var fake = new FakeReader(firmware))
            {
                var form = fake.StartMainForm();
                Assert.Equal(string.Format(StatusMessages.ConfigLoaded, firmware), StatusOf(form));
                Assert.Equal(functionMode, ((ComboBox)form.Controls.Find("cboFunctionMode", true)[0]).SelectedValue);
                Assert.True(Option(form, "Em", "NOT").Checked);
                Assert.True(ToolsEnabled(form));
                // A later call, as on each new device, keeps the reader's icon.
                var icon = form.StatusIcon;
                // Calling the factory again, as each newly found device does, must keep the same
                // icon instance.
                StatusIconFactory.Create(form);
                Assert.Same(icon, form.StatusIcon);
            }
        }

        [Theory]
        [InlineData("A6")]
        [InlineData("B1")]
        public void ConfiguratorWithoutReaderStartsWithItsDefaults(string firmware)
        {
            using (new FakeReader(null))
            {
                // Without a reader the configurator still builds, reports no contact and keeps its
                // default EM id, NOT.
                var reader = Reread(firmware);
                Assert.False(reader.ContactWithRegistrera);
                Assert.Equal("NOT", reader.GetCurrentEmConfigurationId);
            }
        }

        [Fact]
        public void A3ConfiguratorOfAnotherFirmwareNamesItsSlotsByDefault()
        {
            // With an A6 reader plugged in, an A3 configurator still names its four slots with the
            // default names.
            using (new FakeReader("A6"))
            {
                Assert.Equal(new[] { ConfigurationNames.NotInUse, ConfigurationNames.Mf_First, ConfigurationNames.Mf_Second, ConfigurationNames.Mf_Third },
                    Version.A3.RegistreraConfiguratorA3.GetInstance(true).GetMifareConfiguration().Select(n => n.Name));
            }
        }

        [Fact]
        public void CopySendToAnUnpluggedReaderIsShownAndLaterChangesStillCount()
        {
            using (var fake = new FakeReader("B1"))
            {
                var form = fake.StartMainForm();
                var mode = (ComboBox)form.Controls.Find("cboFunctionMode", true)[0];
                mode.SelectedValue = "CMF";
                Application.DoEvents();
                var panel = form.Controls.Find("pnlDock", true)[0].Controls[0];
                ((CheckBox)panel.Controls.Find("gbCheck", true)[0]).Checked = true;
                ((Views.UserControls.KeyControl)panel.Controls.Find("keyControl1", true)[0]).Bytes = new byte?[] { 1, 2, 3, 4, 5, 6 };
                // The reader is unplugged after the copy panel is set up, so the send below fails;
                // its error dialog is answered with OK.
                fake.Unplug();

                var shown = FakeReader.Answering(DialogResult.OK, ((Button)form.Controls.Find("btnConfigure", true)[0]).PerformClick);
                // The dialog text starts with UnknownErrorChangingConfig, and the status does not
                // claim that anything was sent.
                Assert.StartsWith(ErrorMessages.UnknownErrorChangingConfig, shown);
                Assert.NotEqual(string.Format(StatusMessages.ConfigSentVersion, "B1"), StatusOf(form));

                // Changing the mode afterwards still swaps in the standard panel, so the failed
                // send did not stop later changes from taking effect.
                mode.SelectedValue = "STD";
                Assert.IsType<Views.Panels.Version.B1.StandardMode>(form.Controls.Find("pnlDock", true)[0].Controls[0]);
            }
        }

        [Theory]
        [InlineData("A3")]
        [InlineData("A6")]
        [InlineData("B1")]
        public void SendSendsThePanelsChangesAndShowsThemReadBack(string firmware)
        {
            using (var fake = new FakeReader(firmware))
            {
                var form = fake.StartMainForm();
                // Sets EM to APT and line ending to ALW, then sends. Afterwards the status names
                // the firmware, and the options stay checked after the form reloads them from the
                // reader.
                Option(form, "Em", "APT").Checked = true;
                Option(form, "LineEnding", "ALW").Checked = true;
                ((Button)form.Controls.Find("btnConfigure", true)[0]).PerformClick();
                Application.DoEvents();

                Assert.Equal(string.Format(StatusMessages.ConfigSentVersion, firmware), StatusOf(form));
                Assert.True(Option(form, "Em", "APT").Checked);
                var reader = Reread(firmware);
                Assert.Equal("APT", reader.GetCurrentEmConfigurationId);
                Assert.Equal("ALW", reader.GetCurrentLineEndingConfigurationId);
            }
        }

        [Fact]
        public void SendAChangedFunctionMode()
        {
            using (var fake = new FakeReader("B1"))
            {
                var form = fake.StartMainForm();
                ((ComboBox)form.Controls.Find("cboFunctionMode", true)[0]).SelectedValue = "STD";
                ((Button)form.Controls.Find("btnConfigure", true)[0]).PerformClick();
                // A new configurator reads STD, so the changed function mode reached the reader.
                Assert.Equal("STD", Reread("B1").RegistreraFunctionMode);
            }
        }

        [Fact]
        public void ResetReturnsTheReaderToItsDefaults()
        {
            using (new FakeReader("B1"))
            {
                var reader = Reread("B1");
                // Only the APT EM option is set. The reread after ResetRegistrera shows that the
                // reset reached the reader and did not just change this object.
                reader.SetConfigCommon(reader.GetEmConfiguration().Where(n => n.Id == "APT").ToList());
                Assert.Equal("APT", reader.GetCurrentEmConfigurationId);
                reader.ResetRegistrera();
                Assert.Equal("NOT", reader.GetCurrentEmConfigurationId);
                Assert.Equal("NOT", Reread("B1").GetCurrentEmConfigurationId);
            }
        }

        [Fact]
        public void ConfigurationCardGetsTheActiveConfigurationOrNoCardIsFound()
        {
            using (var fake = new FakeReader("A6"))
            {
                var reader = Reread("A6");
                // Makes SEC the active Mifare configuration before the card is written.
                reader.SetConfigCommon(reader.GetMifareConfiguration().Where(n => n.Id == "SEC").ToList());

                // No card file exists yet, so creation fails: an error dialog starting with
                // ConfigCardCreation is answered and the status becomes NoCardFound.
                var dialogs = FakeReader.Answering(DialogResult.OK, reader.CreateConfigCard);
                Assert.StartsWith(ErrorMessages.ConfigCardCreation, dialogs);
                Assert.Equal(ErrorMessages.NoCardFound, reader.Status);

                // Once the card file exists it counts as a card on the reader, and the second
                // attempt writes the active configuration into it.
                File.WriteAllText(fake.CardFile, "");
                reader.CreateConfigCard();
                Assert.Equal(StatusMessages.ConfigCardCreated, reader.Status);
                Assert.Contains("mifare 01", File.ReadAllText(fake.CardFile));
            }
        }

        [Fact]
        public void UnplugLocksTheWindowAndPlugLoadsAgain()
        {
            using (var fake = new FakeReader("B1"))
            {
                var form = fake.StartMainForm();
                fake.Unplug();
                // The form's device timer notices the missing reader; WaitFor pumps messages until
                // the first menu item turns off.
                WaitFor(() => !ToolsEnabled(form));
                Assert.Equal(string.Format(StatusMessages.LostDeviceVersion, "B1"), StatusOf(form));
                Assert.IsType<Version.StatusIconNoDevice>(form.StatusIcon);

                // Plugging in another firmware reloads the window with it. The firmware "old"
                // instead leaves the menu off and shows OlderRegistreraConnected.
                fake.Plug("A6");
                WaitFor(() => ToolsEnabled(form));
                Assert.Equal(string.Format(StatusMessages.ConfigLoaded, "A6"), StatusOf(form));

                fake.Plug("old");
                WaitFor(() => StatusOf(form) == StatusMessages.OlderRegistreraConnected);
                Assert.False(ToolsEnabled(form));
            }
        }

        [Fact]
        public void DeviceSearchGoesOnAfterAReaderFailsToStart()
        {
            using (var fake = new FakeReader(null))
            {
                var form = fake.StartMainForm();
                var timer = (Timer)typeof(MainForm).GetField("_FindDeviceTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                fake.Plug("B1");
                // The reader fails to start, here because the frame log asked for can't be written.
                var console = Console.Out;
                // A StringWriter disposed before use throws ObjectDisposedException on any write.
                var log = new StringWriter();
                log.Dispose();
                Console.SetOut(log);
                typeof(Program).GetProperty("DebugLogging").SetValue(null, true);
                try
                {
                    // Calls the search tick directly, so the failing start happens now rather than
                    // on a later timer tick.
                    typeof(MainForm).GetMethod("_FindDeviceTimer_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                }
                finally
                {
                    // Restored in finally so that later tests neither log frames nor write to a
                    // disposed console.
                    typeof(Program).GetProperty("DebugLogging").SetValue(null, false);
                    Console.SetOut(console);
                }
                // The timer must still be running so the search can try again on its next tick.
                Assert.True(timer.Enabled);
            }
        }

        [Theory]
        [InlineData("B1", "B1", "B1")]
        [InlineData("A6", "A6", "A6")]
        [InlineData("A3", "A3", "A3")]
        public void FactoryPicksTheConfiguratorByVersion(string version, string configurator, string firmware)
        {
            using (new FakeReader(firmware))
            {
                // The configurator's type name ends in the version, for example
                // RegistreraConfiguratorB1.
                Assert.EndsWith(configurator, RegistreraConfiguratorFactory.Create(version, true).GetType().Name);
            }
        }

        [Fact]
        public void VersionBetweenA3AndA6HasNoConfigurator()
        {
            // A4 has no configurator; the factory returns null instead of throwing.
            Assert.Null(RegistreraConfiguratorFactory.Create("A4", true));
        }

        [Fact]
        public void PacketHasTypeBodyAndBigEndianChecksum()
        {
            // Builds a 64-byte frame: 0x0D, the five arguments, then zeros. Bytes 62..63 hold
            // 0x0113 = 275 with the high byte first, equal to the sum 13 + 1 + 2 + 255 + 1 + 3.
            var bytes = new Protocol.B1.SetInfoPacket(0x01, 0x02, 0xFF, 0x01, 0x03).CreateByteArray();
            Assert.Equal(64, bytes.Length);
            Assert.Equal(new byte[] { 0x0D, 0x01, 0x02, 0xFF, 0x01, 0x03, 0x00 }, bytes.Take(7));
            Assert.Equal(new byte[] { 0x01, 0x13 }, bytes.Skip(62));
        }

        [Theory]
        [InlineData(typeof(TimeoutResponseException))]
        [InlineData(typeof(WrongInparameterException))]
        [InlineData(typeof(InvalidConfigurationDataException))]
        public void NakStatusBecomesItsException(Type expected)
        {
            using (new FakeReader("B1"))
            {
                // The test expects each packet to get a different NAK from B1: writing a card
                // while no card file exists, reading slot 9, and sending a sector configuration
                // for sector 0.
                PacketBase packet = expected == typeof(TimeoutResponseException) ? new Protocol.Base.Configuration2Card()
                    : expected == typeof(WrongInparameterException) ? (PacketBase)new Protocol.B1.ReadMifareConfigurationRequestPacket(9)
                    : new Protocol.B1.Configuration2RegPacket(Version.B1.MifareConfigurationNumber.First,
                        new Version.B1.MifareConfiguration { CType = ConfigType.Sector, Sector = 0, Key = new Key(1, 2, 3, 4, 5, 6) });
                // Communicate must throw the matching exception type, not a general error.
                Assert.Throws(expected, () => new RegistreraCommunicator().Communicate(packet));
            }
        }
    }
}
