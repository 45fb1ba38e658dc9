/*
 * Panel for a copy function mode built around the Em group. One checkbox unlocks sector, block and
 * key entry, another enables the Em radio buttons, and GetCopyData packs these inputs into a
 * CopyMfDataBase. The constructor wires the child controls' change events, and every sector, block
 * or key edit is passed on through DataChanged. Show reloads sector, block and key type from the
 * configurator's current copy settings and builds the Em radio buttons once per instance. The two
 * checkbox states together choose the ConfigurationMode byte sent with the data.
 */
using System;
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
    public partial class CopyEmMode : FunctionModeBase, ICopyPanel
    {


        public CopyEmMode()
        {
            InitializeComponent();

            // Sector, block and key stay disabled until the transfer box is ticked;
            // GbCheck_CheckedChanged then keeps all three in step with that box.
            fieldBlock.Enabled = false;
            fieldSector.Enabled = false;
            keyControl1.Enabled = false;

            fieldBlock.DataChanged += new System.EventHandler(Field_DataChanged);
            fieldSector.DataChanged += new System.EventHandler(Field_DataChanged);
            keyControl1.DataChanged += new System.EventHandler(KeyControl1_DataChanged);
            gbCheck.CheckedChanged += new System.EventHandler(GbCheck_CheckedChanged);
            // cbOutData also has the handler wired in InitializeComponent, so both run on each
            // change, that one first.
            cbOutData.CheckedChanged += new System.EventHandler(CbOutData_CheckedChanged);

            // Resource strings replace the placeholder texts set in InitializeComponent.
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
                // starts it as six nulls, so an untouched key is never reported as OK.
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
            // Key type comes from the KeyA toggle (KeyB otherwise) and the function-mode byte is
            // fixed to ChangeToCopyEm; the last two bytes come from the checkboxes and the
            // selected Em item.
            return new CopyMfDataBase(
                                  new Key(keyControl1.Bytes)
                                  , keyControl1.KeyAChecked ? KeyType.KeyA : KeyType.KeyB
                                  , fieldSector.Byte
                                  , fieldBlock.Byte
                                  , (byte)FunctionModeChange.ChangeToCopyEm
                                  , GetConfigurationMode()
                                  , GetEmConfig()
                                  );

        }

        public override void NextItemInGb1()
        {
            // Moves focus to the control after the checked Em radio button, going forward with
            // wrap-around and not limited to tab stops or nested controls.
            gbEm.SelectNextControl(GetCheckedRadioButtonInGroupBox("Em"), true, false, false, true);
        }

        public override void ReloadTexts(bool doInitCheck = false)
        {

        }




        public override void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
        {


            // Base setup runs before _registreraConfigurator is read below.
            base.Show(parent, registrator, changeTo);

            CopyMfDataBase copyData = _registreraConfigurator.ActualCopyConfiguration;

            fieldSector.Byte = copyData.Sector;
            fieldBlock.Byte = copyData.Block;

            // Nulling the first byte alone is enough to make KeyIsOk false, so a key entered on an
            // earlier visit is no longer treated as complete.
            keyControl1.Bytes[0] = null;
            keyControl1.KeyAChecked = (KeyType)copyData.KeyType == KeyType.KeyA ? true : false;

            keyControl1.Clear();

            // The radio buttons are built only on the first Show of this instance; later calls
            // reuse them.
            if (!_IsPopulated)
            {
                PopulateGb(_registreraConfigurator.GetEmConfiguration(), gbEm, _registreraConfigurator.GetCurrentEmConfigurationId);
                _IsPopulated = true;
            }

            // The Em radio buttons follow the output box and stay locked unless it is ticked.
            SetEnabledRadioButtons(cbOutData.Checked);
            CheckDefaultFor(gbEm, _registreraConfigurator.GetCurrentEmConfigurationId, "");
            SetColorOnActiveConfiguration(Color.Red);


        }

        private void CbOutData_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabledRadioButtons(cbOutData.Checked);
        }

        private void Field_DataChanged(object sender, EventArgs e)
        {

            // Sectors up to 31 allow blocks 0–3 and sectors 32–39 allow blocks 0–15; for example,
            // sector 5 sets the block maximum to 3 and sector 35 sets it to 15. Any other value
            // leaves the limit as it was.
            if ((fieldSector.Byte >= 0) && (fieldSector.Byte <= 31))
            {
                fieldBlock.MaxValue = 3;
            }
            if ((fieldSector.Byte >= 32) && (fieldSector.Byte <= 39))
            {
                fieldBlock.MaxValue = 15;
            }



            // Raised after the limit update, so listeners already see the new block range.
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
            // Both boxes give the full change with Em, transfer alone gives a configuration
            // change, output alone gives an Em change and neither gives a function-mode change
            // only. For example, transfer ticked with output clear returns
            // ConfigurationAndFunctionModeChange.
            if (gbCheck.Checked && cbOutData.Checked)
            {
                return (byte)ConfigurationMode.ConfigAndFunctionModeAndEmChange;
            }
            else if (gbCheck.Checked && !cbOutData.Checked)
            {
                return (byte)ConfigurationMode.ConfigurationAndFunctionModeChange;
            }
            else if (!gbCheck.Checked && cbOutData.Checked)
            {
                return (byte)ConfigurationMode.FunctionModeAndEmChange;
            }
            else return (byte)ConfigurationMode.FunctionModeChange;

        }

        private byte GetEmConfig()
        {
            // "Em" matches the Tag set on gbEm; ConfigValue is read straight away, so an Em item
            // must be selected.
            NameId emNameId = GetSelected("Em");
            return emNameId.ConfigValue;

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
            // Only RadioButton children are toggled; cbOutData, which also sits inside gbEm, keeps
            // its state.
            foreach (Control item in gbEm.Controls)
            {
                if (item is RadioButton rb)
                {
                    rb.Enabled = enabled;
                }
            }

        }

        private void cbOutData_CheckedChanged_1(object sender, EventArgs e)
        {

        }
    }
}
