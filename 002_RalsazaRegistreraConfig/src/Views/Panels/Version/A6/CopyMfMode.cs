/*
 * Collects sector, block, key and a Mifare radio choice, and GetCopyData packs them into a
 * CopyMfDataBase. The transfer box enables sector, block and key, the output box enables the
 * Mifare radio buttons, and the pair selects the mode byte. Each Show rebuilds the Mifare group
 * before setting its enabled state and default button.
 */
using System;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Views.VersionToPanels;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version.A6
{
  public partial class CopyMfMode : FunctionModeBase, ICopyPanel
  {
    /// <summary>
    /// Handlers are attached only after InitializeComponent, so the designer's initial values raise
    /// no DataChanged.
    /// </summary>
    public CopyMfMode()
    {
      InitializeComponent();
      fieldBlock.Enabled = false;
      fieldSector.Enabled = false;
      keyControl1.Enabled = false;

      fieldBlock.DataChanged += Field_DataChanged;
      fieldSector.DataChanged += Field_DataChanged;
      keyControl1.DataChanged += KeyControl1_DataChanged;
      gbCheck.CheckedChanged += GbCheck_CheckedChanged;
      cbOutData.CheckedChanged += CbOutData_CheckedChanged;

      fieldBlock.NameText = MifareConfigStrings.Block;
      fieldSector.NameText = MifareConfigStrings.Sector;
      gbCheck.Text = GeneralStrings.TransferNewConfig;
      cbOutData.Text = GeneralStrings.SetOutput;
    }

    public event EventHandler DataChanged;

    /// <summary>
    /// True only when the key array exists and every one of its six bytes is set.
    /// </summary>
    public bool KeyIsOk
    {
      get
      {
        return keyControl1.Bytes != null &&
          keyControl1.Bytes[0].HasValue && keyControl1.Bytes[1].HasValue && keyControl1.Bytes[2].HasValue &&
          keyControl1.Bytes[3].HasValue && keyControl1.Bytes[4].HasValue && keyControl1.Bytes[5].HasValue;
      }
    }

    public bool ShouldSendConfigData => gbCheck.Checked;

    public bool ShouldSendEmMfChange => cbOutData.Checked;

    /// <summary>
    /// Key type is A when KeyAChecked and otherwise B; the Mifare config byte needs a selected
    /// Mifare button.
    /// </summary>
    public CopyMfDataBase GetCopyData()
    {
      return new CopyMfDataBase(
          new Key(keyControl1.Bytes), keyControl1.KeyAChecked ? KeyType.KeyA : KeyType.KeyB,
          fieldSector.Byte, fieldBlock.Byte,
          (byte)DevelopmentType.A6_CopyMifare,
          GetConfigurationMode(),
          GetMfConfig()
          );
    }

    public override void NextItemInGb1()
    {
      gbMifare.SelectNextControl(GetCheckedRadioButtonInGroupBox("Mifare"), true, false, false, true);
    }

    public override void ReloadTexts(bool doInitCheck = true)
    {
      ReloadTexts(gbMifare, _registreraConfigurator.GetMifareConfiguration(), doInitCheck);
    }

    /// <summary>
    /// Only clears and repopulates with no preselected id; checking a default is left to
    /// CheckDefaultFor in Show.
    /// </summary>
    protected override void ReloadTexts(GroupBox gb, System.Collections.Generic.IList<NameId> config, bool doInitCheck)
    {
      ClearGb(gb);
      PopulateGb(config, gb, string.Empty);
    }

    public override void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
    {
      base.Show(parent, registrator, changeTo);

      // Key bytes are not taken from the stored copy configuration; they are reset, so the key
      // must be entered on each showing.
      var copyConfig = _registreraConfigurator.ActualCopyConfiguration;
      fieldSector.Byte = copyConfig.Sector;
      fieldBlock.Byte = copyConfig.Block;
      keyControl1.Bytes[0] = null;
      keyControl1.KeyAChecked = copyConfig.KeyType == (byte)KeyType.KeyA;
      keyControl1.Clear();

      if (!_IsPopulated)
      {
        PopulateGb(_registreraConfigurator.GetMifareConfiguration(), gbMifare, _registreraConfigurator.GetCurrentMifareConfigurationId);
        _IsPopulated = true;
      }

      // The Mifare group is rebuilt on every showing, so enabling and the default check must come
      // after it to act on the new buttons.
      ReloadTexts();
      SetEnabledRadioButtons(cbOutData.Checked);
      CheckDefaultFor(gbMifare, _registreraConfigurator.GetCurrentMifareConfigurationId, "");
      SetColorOnActiveConfiguration(System.Drawing.Color.Red);
    }

    private void CbOutData_CheckedChanged(object sender, EventArgs e)
    {
      SetEnabledRadioButtons(cbOutData.Checked);
    }

    private void Field_DataChanged(object sender, EventArgs e)
    {
      // The block limit tracks the sector: 0 to 31 gives blocks 0 to 3 and 32 to 39 gives 0 to 15,
      // so sector 12 caps the block at 3.
      if (fieldSector.Byte >= 0 && fieldSector.Byte <= 31)
      {
        fieldBlock.MaxValue = 3;
      }

      if (fieldSector.Byte >= 32 && fieldSector.Byte <= 39)
      {
        fieldBlock.MaxValue = 15;
      }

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
      // Both boxes checked give MfAndBit, transfer only gives ReadFromEmWriteToMfAndBit, output
      // only gives OutToEmAndBit, and neither gives MfAndEmAndBitButNotReadingAndWriting.
      if (gbCheck.Checked && cbOutData.Checked)
      {
        return (byte)MifareOutConfiguration.MfAndBit;
      }
      else if (gbCheck.Checked && !cbOutData.Checked)
      {
        return (byte)MifareOutConfiguration.ReadFromEmWriteToMfAndBit;
      }
      else if (!gbCheck.Checked && cbOutData.Checked)
      {
        return (byte)MifareOutConfiguration.OutToEmAndBit;
      }
      else
      {
        return (byte)MifareEmOutConfiguration.MfAndEmAndBitButNotReadingAndWriting;
      }
    }

    private byte GetMfConfig()
    {
      NameId mfNameId = GetSelected("Mifare");
      return mfNameId.ConfigValue;
    }

    private void KeyControl1_DataChanged(object sender, EventArgs e)
    {
      OnDataChanged(e);
    }

    private void OnDataChanged(EventArgs e)
    {
      DataChanged?.Invoke(this, e);
    }

    private void SetEnabledRadioButtons(bool enabled)
    {
      // Children of gbMifare that are not radio buttons are left as they are.
      foreach (var control in gbMifare.Controls)
      {
        var rb = control as RadioButton;
        if (rb != null)
        {
          rb.Enabled = enabled;
        }
      }
    }

    private void fieldSector_Load(object sender, EventArgs e)
    {

    }
  }
}
