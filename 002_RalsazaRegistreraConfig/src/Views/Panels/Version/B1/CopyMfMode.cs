/*
 * Panel for a copy function mode built around a Mifare radio group. A transfer checkbox unlocks
 * sector, block and key entry, an output checkbox opens the Mifare group, and GetCopyData packs
 * these inputs into a CopyMfDataBase. Show clears the output box, reloads sector, block and key
 * type from the configurator's current copy settings, and builds the Mifare buttons. It then
 * rebuilds them through ReloadTexts and leaves the group disabled, so Mifare output starts
 * switched off on every Show. Sector, block and key edits are passed on through DataChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.B1;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version.B1
{
    public partial class CopyMfMode : FunctionModeBase, ICopyPanel
    {

        public CopyMfMode()
        {
            InitializeComponent();

            // Sector, block and key stay disabled until the transfer box is ticked;
            // GbCheck_CheckedChanged keeps all three in step with it.
            fieldBlock.Enabled = false;
            fieldSector.Enabled = false;
            keyControl1.Enabled = false;

            fieldBlock.DataChanged += new System.EventHandler(Field_DataChanged);
            fieldSector.DataChanged += new System.EventHandler(Field_DataChanged);
            keyControl1.DataChanged += new System.EventHandler(KeyControl1_DataChanged);
            gbCheck.CheckedChanged += new System.EventHandler(GbCheck_CheckedChanged);
            // cbOutData also has the handler from InitializeComponent, which toggles the whole
            // gbMifare group; both handlers run on each change, that one first.
            cbOutData.CheckedChanged += new System.EventHandler(CbOutData_CheckedChanged);

            fieldBlock.NameText = MifareConfigStrings.Block;
            fieldSector.NameText = MifareConfigStrings.Sector;

            gbCheck.Text = GeneralStrings.TransferNewConfig;
            cbOutData.Text = GeneralStrings.SetOutput;
        }

        public event EventHandler DataChanged;

        public bool KeyIsOk
        {
            get
            {
                // True only when the array exists and all six key bytes hold a value; the designer
                // starts it as six nulls.
                return keyControl1.Bytes != null && keyControl1.Bytes[0].HasValue && keyControl1.Bytes[1].HasValue &&
                    keyControl1.Bytes[2].HasValue && keyControl1.Bytes[3].HasValue && keyControl1.Bytes[4].HasValue &&
                    keyControl1.Bytes[5].HasValue;
            }
        }

        public bool ShouldSendConfigData
        {
            get
            {
                return gbCheck.Checked;
            }
        }

        public bool ShouldSendEmMfChange
        {
            get
            {
                return cbOutData.Checked;
            }
        }

        public CopyMfDataBase GetCopyData()
        {
            // Same layout as the Em panel, but the function-mode byte is ChangeToCopyMf and the
            // last byte comes from the selected Mifare item.
            return new CopyMfDataBase(
                                  new Key(keyControl1.Bytes)
                                  , keyControl1.KeyAChecked ? KeyType.KeyA : KeyType.KeyB
                                  , fieldSector.Byte
                                  , fieldBlock.Byte
                                  , (byte)FunctionModeChange.ChangeToCopyMf
                                  , GetConfigurationMode()
                                  , GetMfConfig()
                                  );

        }

        public override void NextItemInGb1()
        {
            // Moves focus to the control after the checked Mifare radio button, going forward with
            // wrap-around.
            gbMifare.SelectNextControl(GetCheckedRadioButtonInGroupBox("Mifare"), true, false, false, true);
        }

        public override void ReloadTexts(bool doInitCheck = true)
        {
            // Rebuilds gbMifare from the configurator's Mifare list; the default here is true, so
            // a call with no argument also re-checks the default.
            ReloadTexts(gbMifare, _registreraConfigurator.GetMifareConfiguration(), doInitCheck);
        }

        protected override void ReloadTexts(GroupBox gb, IList<NameId> config, bool doInitCheck)
        {
            // The group is cleared before PopulateGb runs, so each reload starts from an empty
            // gbMifare. base.CheckDefaultRadioButton is called directly rather than through any
            // override.
            ClearGb(gb);
            base.ReloadTexts(gb, config, doInitCheck);
            PopulateGb(config, gb, string.Empty);
            base.CheckDefaultRadioButton(true);
            EnableDisableBasedOnDoormanDF();
        }


        public override void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
        {


            // Base setup runs before _registreraConfigurator is read below.
            base.Show(parent, registrator, changeTo);

            // If the box was ticked, unticking fires both output handlers, which disables gbMifare
            // and its radio buttons; if it was already clear, no event fires.
            cbOutData.Checked = false;

            CopyMfDataBase copyData = _registreraConfigurator.ActualCopyConfiguration;

            fieldSector.Byte = copyData.Sector;
            fieldBlock.Byte = copyData.Block;

            // Nulling the first byte makes KeyIsOk false, so a key from an earlier visit no longer
            // counts as complete.
            keyControl1.Bytes[0] = null;
            keyControl1.KeyAChecked = (KeyType)copyData.KeyType == KeyType.KeyA ? true : false;

            keyControl1.Clear();

            // The one-time population uses the current Mifare configuration id; ReloadTexts below
            // then rebuilds the group on every Show.
            if(!_IsPopulated)
            {
                PopulateGb(_registreraConfigurator.GetMifareConfiguration(), gbMifare, _registreraConfigurator.GetCurrentMifareConfigurationId);
                _IsPopulated = true;
            }

            SetEnabledRadioButtons(cbOutData.Checked);
            CheckDefaultFor(gbMifare, _registreraConfigurator.GetCurrentMifareConfigurationId, "");
            SetColorOnActiveConfiguration(Color.Red);
            EnableDisableBasedOnDoormanDF();
            ReloadTexts(true);
            // Runs last, after the rebuild. A disabled GroupBox disables all its children whatever
            // their own Enabled flag, until ticking the output box enables it again.
            gbMifare.Enabled = false;
        }

        private void CbOutData_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabledRadioButtons(cbOutData.Checked);
        }

        private void Field_DataChanged(object sender, EventArgs e)
        {

            // Sectors up to 31 allow blocks 0–3 and sectors 32–39 allow blocks 0–15; for example,
            // sector 33 sets the block maximum to 15. Other values leave the limit unchanged.
            if ((fieldSector.Byte >= 0) && (fieldSector.Byte <= 31))
            {
                fieldBlock.MaxValue = 3;
            }
            if ((fieldSector.Byte >= 32) && (fieldSector.Byte <= 39))
            {
                fieldBlock.MaxValue = 15;
            }



            // Raised after the limit update, so listeners see the new block range.
            OnDataChanged(e);
        }


        private void GbCheck_CheckedChanged(object sender, EventArgs e)
        {
            fieldBlock.Enabled = gbCheck.Checked;
            fieldSector.Enabled = gbCheck.Checked;
            keyControl1.Enabled = gbCheck.Checked;
        }

        private byte GetConfigurationMode()
        {
            // Both boxes give the full change with Mifare, transfer alone gives a configuration
            // change, output alone gives a Mifare change and neither gives a function-mode change
            // only. For example, output ticked alone returns FunctionModeAndMfChange.
            if (gbCheck.Checked && cbOutData.Checked)
            {
                return (byte)ConfigurationMode.ConfigAndFunctionModeAndMfChange;
            }
            else if (gbCheck.Checked && !cbOutData.Checked)
            {
                return (byte)ConfigurationMode.ConfigurationAndFunctionModeChange;
            }
            else if (!gbCheck.Checked && cbOutData.Checked)
            {
                return (byte)ConfigurationMode.FunctionModeAndMfChange;
            }
            else return (byte)ConfigurationMode.FunctionModeChange;

        }

        private byte GetMfConfig()
        {
            // "Mifare" matches the Tag set on gbMifare; ConfigValue is read at once, so a Mifare
            // item must be selected.
            NameId mfNameId = GetSelected("Mifare");
            return mfNameId.ConfigValue;

        }

        private void KeyControl1_DataChanged(object sender, EventArgs e)
        {
            OnDataChanged(e);
        }

        private void OnDataChanged(EventArgs e)
        {
            // Does nothing when no handler is attached.
            DataChanged?.Invoke(this, e);
        }

        private void SetEnabledRadioButtons(bool enabled)
        {
            // Only RadioButton children are toggled; any other control in the group keeps its
            // state.
            foreach (Control item in gbMifare.Controls)
            {
                if (item is RadioButton rb)
                {
                    rb.Enabled = enabled;
                }
            }

        }

        private void cbOutData_CheckedChanged_1(object sender, EventArgs e)
        {
            // The whole group follows the output box, on top of the per-button toggling in
            // CbOutData_CheckedChanged.
            gbMifare.Enabled = cbOutData.Checked;
        }

        private void dataField1_Load(object sender, EventArgs e)
        {

        }

        private void dataField2_Load(object sender, EventArgs e)
        {

        }
    }
}
