/*
 * Drives the Mifare slot dialogs and the copy panels through the main window with FakeReader
 * plugged in. Each result is checked by reading the reader back with a new configurator, so a
 * value counts only once it has reached the reader. The slot dialogs are modal, so the menu click
 * blocks: timers fill the dialog and close message boxes from inside its modal loop. Field editors
 * that only some versions or configuration types show are filled only when they are found, so one
 * theory covers A3, A6 and B1. Copy-panel tests check either the reader after btnConfigure or the
 * bytes GetCopyData builds without sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views;
using Ralsaza.RegistreraConfig.Views.Panels;
using Ralsaza.RegistreraConfig.Views.UserControls;
using Xunit;
using A3 = Ralsaza.RegistreraConfig.Version.A3;
using A6 = Ralsaza.RegistreraConfig.Version.A6;
using B1 = Ralsaza.RegistreraConfig.Version.B1;

namespace Ralsaza.RegistreraConfig.Tests
{
    /// <summary>
    /// The Tools menu's Mifare dialogs and the copy panels, driven from the main window against the
    /// reader stand-in.
    /// </summary>
    [Collection(ReaderCollection.Name)]
    public class MifareConfigTests
    {
        /// <summary>
        /// Reads a non-public instance field by name from the runtime type of the object. GetField
        /// at this level does not see private fields declared on a base class, and a name it cannot
        /// find ends in a NullReferenceException.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Searches all descendants of root. It returns null when the name is absent or the control
        /// is not a T, and the `is` checks in the tests rely on that to skip editors a version
        /// lacks.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control => root.Controls.Find(name, true).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Flattens the control tree depth first, putting each control just before its own
        /// descendants; root itself is left out.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));

        /// <summary>
        /// Clicks the menu item; fill runs once on the modal dialog it opens. Message boxes are
        /// closed by a second timer (Mono does not fire a timer again while its tick runs) and
        /// their texts returned.
        /// </summary>
        private static List<string> WithDialog(ToolStripMenuItem item, Action<Form> fill)
        {
            // Texts of the message boxes, in the order they were closed.
            var shown = new List<string>();
            // Set on the first tick that finds the dialog, so fill runs only once even if the
            // dialog is still visible on a later tick before Close takes effect.
            var done = false;
            using (var boxes = new Timer { Interval = 50 })
            using (var dialogs = new Timer { Interval = 50 })
            {
                boxes.Tick += (s, e) =>
                {
                    // Any modal form other than the slot dialog counts as a message box. Its text
                    // is taken from the private msgbox_text field, so this relies on the message
                    // box form having that field.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Name != "MifareConfig").ToList())
                    {
                        shown.Add(Field<string>(box, "msgbox_text"));
                        // Closing the box returns control to the handler that showed it, for
                        // example btnSendReg's click, so fill carries on.
                        box.Close();
                    }
                };
                dialogs.Tick += (s, e) =>
                {
                    // Waits until the dialog is shown; ticks that come before that, or after fill
                    // has run, do nothing.
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "MifareConfig" && f.Visible);
                    if (dialog == null || done)
                        return;
                    done = true;
                    // Close sits in finally so the modal loop ends, and PerformClick below
                    // returns, even when fill throws.
                    try { fill(dialog); } finally { dialog.Close(); }
                };
                boxes.Start();
                dialogs.Start();
                // Blocks until the dialog closes. Both timers tick inside the dialog's modal loop,
                // and the using blocks dispose them afterwards.
                item.PerformClick();
            }
            return shown;
        }

        /// <summary>
        /// What the reader holds in a slot, read by a fresh configurator of the version.
        /// </summary>
        private static IMifareConfiguration Held(string fw, int slot)
        {
            // The tests number slots from 1 and each version's MifareConfigurationNumber from 0,
            // so slot 3 becomes (MifareConfigurationNumber)2. Any firmware other than A3 or A6 is
            // read through the B1 configurator.
            switch (fw)
            {
                case "A3": return new A3.RegistreraConfiguratorA3().GetMifareConfiguration((A3.MifareConfigurationNumber)(slot - 1));
                case "A6": return new A6.RegistreraConfiguratorA6().GetMifareConfiguration((A6.MifareConfigurationNumber)(slot - 1));
                default: return new B1.RegistreraConfiguratorB1().GetMifareConfiguration((B1.MifareConfigurationNumber)(slot - 1));
            }
        }

        /// <summary>
        /// Slots 1 to 4 pick the one to four menu items; any other number throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static ToolStripMenuItem Menu(MainForm form, int slot) =>
            new[] { form.oneToolStripMenuItem, form.twoToolStripMenuItem, form.threeToolStripMenuItem, form.fourToolStripMenuItem }[slot - 1];

        private static Control CopyPanel(MainForm form, string mode)
        {
            // Setting the function mode combo swaps the panel in pnlDock. DoEvents lets that swap
            // happen before the first control of pnlDock is taken as the copy panel.
            Find<ComboBox>(form, "cboFunctionMode").SelectedValue = mode;
            Application.DoEvents();
            return Find<Panel>(form, "pnlDock").Controls[0];
        }

        /// <summary>
        /// Each row gives a firmware, a slot, the radio button of a configuration type and the
        /// ConfigType the reader should then hold. Together the rows cover all four slot menu items
        /// and all three versions.
        /// </summary>
        [Theory]
        [InlineData("A3", 1, "rbTypeMad", ConfigType.Mad)]
        [InlineData("A6", 2, "rbTypeSector", ConfigType.Sector)]
        [InlineData("A6", 3, "rbTypeUid", ConfigType.UId)]
        [InlineData("B1", 1, "rbTypeSector", ConfigType.Sector)]
        [InlineData("B1", 4, "rbTypeDMDes", ConfigType.DOORMANDF)]
        public void SlotDialogSendsTheSlotAndTheNameShowsInMenuAndMainWindow(string fw, int slot, string type, ConfigType expected)
        {
            using (var fake = new FakeReader(fw))
            {
                var form = fake.StartMainForm();
                // The name is typed in lower case and expected back in upper case; for example
                // "gate a61" is held as "GATE A61".
                var name = "GATE " + fw + slot;
                string limit = null;
                var item = Menu(form, slot);
                var shown = WithDialog(item, dlg =>
                {
                    // Read while the dialog is open, so the check below can confirm that the limit
                    // text had its placeholder filled.
                    limit = Find<Label>(dlg, "lblMaxInfo").Text;
                    Find<RadioButton>(dlg, type).Checked = true;
                    Find<TextBox>(dlg, "tbName").Text = name.ToLower();
                    // Each editor shows only some of these fields. Those it has get 3, and the
                    // checks below expect 3 back only where the type uses that field.
                    foreach (var f in new[] { "fieldSector", "fieldBlock", "fieldAppCode" })
                        if (Find<DataField>(dlg, f) is DataField field)
                            field.Byte = 3;
                    if (Find<KeyControl>(dlg, "keyControl") is KeyControl key)
                        key.Bytes = new byte?[] { 1, 2, 3, 4, 5, 6 };
                    if (Find<HexByteTextBoxes>(dlg, "hbMadKey") is HexByteTextBoxes madKey)
                        madKey.Bytes = new byte?[] { 6, 5, 4, 3, 2, 1 };
                    if (Find<DataBlockControl>(dlg, "dataBlockControl1") is DataBlockControl block)
                    {
                        block.End = 5;
                        block.BlockFormat = BlockFormat.LowNibbleLsb;
                    }
                    // Sends while the dialog is still open; the dialogs timer then closes it.
                    Find<Button>(dlg, "btnSendReg").PerformClick();
                });

                // No message box means the send went through without any key or name error.
                Assert.Empty(shown);
                Assert.DoesNotContain("{0}", limit);
                var held = Held(fw, slot);
                Assert.Equal(name, held.Name);
                Assert.Equal(expected, held.CType);
                // Sector configurations hold sector 3 and MAD configurations sector 0. Both keep
                // block 3, data end 5 and the chosen block format.
                if (expected == ConfigType.Sector || expected == ConfigType.Mad)
                    Assert.Equal((expected == ConfigType.Sector ? 3 : 0, 3, 5, BlockFormat.LowNibbleLsb), ((int)held.Sector, (int)held.Block, (int)held.Block1.End, held.Block1.Format));
                // Application code 3 comes back only for MAD; every other type holds 0.
                Assert.Equal(expected == ConfigType.Mad ? 3 : 0, held.ApplicationCode);
                // The slot's menu item now ends in " : " plus the name, and the main window gains
                // a radio button labelled with that name.
                Assert.EndsWith(" : " + name, item.Text);
                Assert.Contains(All(form).OfType<RadioButton>(), r => r.Text == name);
            }
        }

        /// <summary>
        /// One dialog session makes two failed sends. The first has a key whose sixth byte is
        /// blank; the second has a full key but a name containing '-'.
        /// </summary>
        [Fact]
        public void IncompleteKeyOrUnencodableNameIsReportedAndNothingIsSent()
        {
            using (var fake = new FakeReader("A6"))
            {
                var form = fake.StartMainForm();
                var before = Held("A6", 1);
                string status = null;
                var shown = WithDialog(Menu(form, 1), dlg =>
                {
                    Find<RadioButton>(dlg, "rbTypeSector").Checked = true;
                    Find<TextBox>(dlg, "tbName").Text = "ok";
                    // The blank sixth byte makes this send show NoValidKey.
                    Find<KeyControl>(dlg, "keyControl").Bytes = new byte?[] { 1, 2, 3, 4, 5, null };
                    Find<Button>(dlg, "btnSendReg").PerformClick();
                    Find<KeyControl>(dlg, "keyControl").Bytes = new byte?[] { 1, 2, 3, 4, 5, 6 };
                    // The name is upper cased to DOOR-1 before encoding, and '-' has no code, so
                    // this send reports the character.
                    Find<TextBox>(dlg, "tbName").Text = "door-1";
                    Find<Button>(dlg, "btnSendReg").PerformClick();
                    // Read before Cancel, while the dialog still shows the status of the last
                    // send.
                    status = Field<ToolStripStatusLabel>(dlg, "statusLabel").Text;
                    Find<Button>(dlg, "btnCancel").PerformClick();
                });

                // The message boxes appear in order: the key error first, then the character
                // error.
                Assert.Equal(new[] { ErrorMessages.NoValidKey, "Illegal charcter '-' in string 'DOOR-1'" }, shown);
                Assert.Equal(ErrorMessages.SendingMifareConf, status);
                var after = Held("A6", 1);
                // Slot 1 keeps its name and type, so neither failed send wrote to it.
                Assert.Equal(new object[] { before.Name, before.CType }, new object[] { after.Name, after.CType });
            }
        }

        [Fact]
        public void DialogMadeFromTheVersionAloneSendsItsUidEditor()
        {
            // The dialog is built from the version string alone, with no main window. Only the
            // name is set, and slot 1 then holds the default editor's UId configuration with the
            // name upper cased.
            using (var fake = new FakeReader("B1"))
            using (var dlg = new Views.Forms.B1.MifareConfig("B1"))
            {
                dlg.Show();
                Find<TextBox>(dlg, "tbName").Text = "gate";
                Find<Button>(dlg, "btnSendReg").PerformClick();
                var held = Held("B1", 1);
                Assert.Equal(("GATE", ConfigType.UId), (held.Name, held.CType));
            }
        }

        /// <summary>
        /// Each of the nine type editors of A3, A6 and B1 is built with true.
        /// </summary>
        [Theory]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.A3.ConfigControlUid))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.A3.ConfigControlSector))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.A3.ConfigControlMad))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.A6.ConfigControlUid))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.A6.ConfigControlSector))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.A6.ConfigControlMad))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.B1.ConfigControlUid))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.B1.ConfigControlSector))]
        [InlineData(typeof(Views.UserControls.MifareConfigurationControls.Version.B1.ConfigControlMad))]
        public void HexOutputChosenInAnEditorOnAHiddenParentIsKept(Type editorType)
        {
            // The hidden parent panel keeps the editor invisible while its hex output box is set.
            using (var hidden = new Panel { Visible = false })
            {
                var editor = (Views.UserControls.MifareConfigurationControls.MifareConfigurationBaseControl)Activator.CreateInstance(editorType, new object[] { true });
                hidden.Controls.Add(editor);
                // Setting Hex on the editor's output format control must show up in the
                // configuration the editor returns.
                Field<OutputFormatControl>(editor, "outputFormatControl1").Hex = true;
                Assert.True(editor.MifareConfiguration.HexadecimalOutput);
            }
        }

        [Fact]
        public void FirstTrailerAccessChoiceDoesNotClaimWritableAccessBits()
        {
            // Creating the control is enough to build its radio buttons; the text of rbB3_0 is
            // compared in lower case.
            using (var keys = new KeyDataControl())
                Assert.DoesNotContain("write access bits", Find<RadioButton>(keys, "rbB3_0").Text.ToLower());
        }

        /// <summary>
        /// The rows are copy EM and copy Mifare on A6 and on B1. The last row uses a five-byte key
        /// to reach the key error.
        /// </summary>
        [Theory]
        [InlineData("A6", "CEM", true)]
        [InlineData("A6", "CMF", true)]
        [InlineData("B1", "CEM", true)]
        [InlineData("B1", "CMF", false)]
        public void CopyPanelSendSetsCopySlotAndFunctionModeOrSaysNoValidKey(string fw, string mode, bool fullKey)
        {
            using (var fake = new FakeReader(fw))
            {
                var form = fake.StartMainForm();
                var panel = CopyPanel(form, mode);
                // Turns on transfer and output data, sets sector 7 and block 2, and sets a key
                // whose last byte is blank when fullKey is false.
                Find<CheckBox>(panel, "gbCheck").Checked = true;
                Find<CheckBox>(panel, "cbOutData").Checked = true;
                Find<DataField>(panel, "fieldSector").Byte = 7;
                Find<DataField>(panel, "fieldBlock").Byte = 2;
                Find<KeyControl>(panel, "keyControl1").Bytes = new byte?[] { 1, 2, 3, 4, 5, fullKey ? (byte?)6 : null };
                // Chooses the radio button whose NameId has ConfigValue 1. The reader then reports
                // DEC as its EM id for copy EM, or SEC as its Mifare id for copy Mifare.
                All(panel).OfType<RadioButton>().First(r => (r.Tag as NameId)?.ConfigValue == 1).Checked = true;
                Find<Button>(form, "btnConfigure").PerformClick();

                // Every row expects the reader to hold sector 7, block 2 and the panel's mode,
                // even the row with the incomplete key. Only the status text differs:
                // ConfigSentVersion with the firmware filled in, or NoValidKey.
                IRegistreraConfigurator reader = fw == "A6" ? (IRegistreraConfigurator)new A6.RegistreraConfiguratorA6() : new B1.RegistreraConfiguratorB1();
                Assert.Equal(new byte[] { 7, 2 }, new[] { reader.ActualCopyConfiguration.Sector, reader.ActualCopyConfiguration.Block });
                Assert.Equal(mode, reader.RegistreraFunctionMode);
                Assert.Equal(mode == "CEM" ? "DEC" : "SEC", mode == "CEM" ? reader.GetCurrentEmConfigurationId : reader.GetCurrentMifareConfigurationId);
                Assert.Equal(string.Format(fullKey ? StatusMessages.ConfigSentVersion : ErrorMessages.NoValidKey, fw), Find<Label>(form, "lblStatus").Text);
            }
        }

        [Theory]
        [InlineData("A6")]
        [InlineData("B1")]
        public void CopyPanelModeBytesFollowTheTransferAndOutputBoxes(string fw)
        {
            // For each of the two copy modes, GetCopyData is read for all four box settings
            // without sending anything, so only the panel's own byte choice is tested.
            using (var fake = new FakeReader(fw))
            {
                var form = fake.StartMainForm();
                // Function mode change, then the configuration mode for transfer+output, transfer,
                // output, neither.
                foreach (var (mode, bytes) in new[] { ("CEM", new byte[] { 1, 2, 1, 4, 6 }), ("CMF", new byte[] { 2, 3, 1, 5, 6 }) })
                {
                    var panel = CopyPanel(form, mode);
                    var got = new List<byte>();
                    // The outer loop is transfer and the inner loop output, so the order is
                    // (on,on), (on,off), (off,on), (off,off).
                    foreach (var transfer in new[] { true, false })
                        foreach (var output in new[] { true, false })
                        {
                            Find<CheckBox>(panel, "gbCheck").Checked = transfer;
                            Find<CheckBox>(panel, "cbOutData").Checked = output;
                            var data = ((ICopyPanel)panel).GetCopyData();
                            // The function mode byte does not depend on the boxes, so it is taken
                            // once, from the first setting.
                            if (got.Count == 0)
                                got.Add(data.FunctionModeChange);
                            got.Add(data.ConfigurationModeChange);
                        }
                    // For CEM the expected bytes are 1, then 1, 2, 4, 6. For CMF they are 2, then
                    // 3, 1, 5, 6: transfer and output give 3, transfer alone 1, output alone 5,
                    // neither 6.
                    Assert.Equal(bytes, got);
                }
            }
        }
    }
}
