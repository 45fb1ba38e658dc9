/*
 * Shows four radio groups for EM4200, Mifare, radio and line-ending choices, filled from the
 * configurator's lists on the first Show only. Show may force the Em and Mifare defaults, and both
 * Show and every radio change end by re-checking the Radio selection, which switches the Em and
 * Mifare groups on or off.
 */
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Views.VersionToPanels;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.A6;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version.A6
{
  public partial class CombiMode : FunctionModeBase
  {
    public CombiMode()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The reload rebuilds the Mifare group and already runs the base default check with init set,
    /// so the base check then runs a second time with the caller's flag.
    /// </summary>
    public override void CheckDefaultRadioButton(bool doInitCheck = false)
    {
      ReloadTexts();
      base.CheckDefaultRadioButton(doInitCheck);
    }

    public override void ReloadTexts(bool doInitCheck = true)
    {
      ReloadTexts(gbMifare, _registreraConfigurator.GetMifareConfiguration(), doInitCheck);
    }

    /// <summary>
    /// Focus moves forward from the group's checked button to the next control, wrapping at the
    /// end; the keys passed in NextItemInGb1 to 4 match the Tag values set on each group box.
    /// </summary>
    public override void NextItemInGb1()
    {
      gbEm.SelectNextControl(GetCheckedRadioButtonInGroupBox("Em"), true, false, false, true);
    }

    public override void NextItemInGb2()
    {
      gbMifare.SelectNextControl(GetCheckedRadioButtonInGroupBox("Mifare"), true, false, false, true);
    }

    public override void NextItemInGb3()
    {
      gbRadio.SelectNextControl(GetCheckedRadioButtonInGroupBox("Radio"), true, false, false, true);
    }

    public override void NextItemInGb4()
    {
      gbLineEnding.SelectNextControl(GetCheckedRadioButtonInGroupBox("LineEnding"), true, false, false, true);
    }

    public override void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
    {
      base.Show(parent, registrator, changeTo);
      // Groups are populated only once, so later showings keep their existing buttons and
      // selections.
      if (!_IsPopulated)
      {
        gbEm.Text = GeneralStrings.Em4200;
        gbMifare.Text = GeneralStrings.Mifare;
        gbRadio.Text = GeneralStrings.Radio;
        gbLineEnding.Text = GeneralStrings.LineEndings;
        PopulateGb(_registreraConfigurator.GetEmConfiguration(), gbEm, EmConfiguration.FullIdDec);
        PopulateGb(_registreraConfigurator.GetMifareConfiguration(), gbMifare, MifareConfigurationNumber.First);
        PopulateGb(_registreraConfigurator.GetRadioConfiguration(), gbRadio, string.Empty);
        PopulateGb(_registreraConfigurator.GetLineEndingConfiguration(), gbLineEnding, string.Empty);
      }
      _IsPopulated = true;
      // Forces Em to FullIdDec and Mifare to First, reporting each choice through the NameId held
      // in the button's Tag.
      if (changeTo)
      {
        var rb = GetRadioButtonWithIdInGroupBox(gbEm, EmConfiguration.FullIdDec.GetId());
        rb.Checked = true;
        InternalChangeState.Changed((NameId)rb.Tag);
        rb = GetRadioButtonWithIdInGroupBox(gbMifare, MifareConfigurationNumber.First.GetId());
        rb.Checked = true;
        InternalChangeState.Changed((NameId)rb.Tag);
      }
      EnableDisableBasedOnRadio();
    }

    protected override void Rb_CheckedChanged(object sender, System.EventArgs e)
    {
      base.Rb_CheckedChanged(sender, e);
      EnableDisableBasedOnRadio();
    }

    protected override void ReloadTexts(GroupBox gb, System.Collections.Generic.IList<NameId> config, bool doInitCheck)
    {
      ClearGb(gb);
      base.ReloadTexts(gb, config, doInitCheck);
      PopulateGb(config, gb, string.Empty);
      base.CheckDefaultRadioButton(true);
    }

    /// <summary>
    /// Em and Mifare are disabled only while the Radio selection is InUse; with no selection both
    /// stay enabled.
    /// </summary>
    private void EnableDisableBasedOnRadio()
    {
      NameId selectedRadio = GetSelected("Radio");
      if (selectedRadio != null && selectedRadio.Id == RadioConfiguration.InUse.GetId())
      {
        gbEm.Enabled = false;
        gbMifare.Enabled = false;
      }
      else
      {
        gbEm.Enabled = true;
        gbMifare.Enabled = true;
      }
    }
  }
}
