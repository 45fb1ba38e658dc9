/*
 * Panel with four radio-button groups, Em, Mifare, Radio and line ending, each filled from the
 * configurator's matching list on the first Show, with titles taken from resources. On each Show
 * and after every radio-button change, the Em and Mifare groups are disabled while the Radio
 * selection is the InUse item. The Mifare group is rebuilt by ReloadTexts on each Show and on each
 * default check. Each NextItemInGbN method steps focus through one group.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views.UserControls;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version.B1
{
    public partial class StandardMode : FunctionModeBase
    {
        private MifareConfigurationBaseControl _currentControl;

        public StandardMode()
        {
            InitializeComponent();
        }

        public override void CheckDefaultRadioButton(bool doInitCheck = false)
        {
            // ReloadTexts ends by calling base.CheckDefaultRadioButton; because it calls the base
            // and not this override, the two methods do not recurse into each other.
            ReloadTexts(true);
            base.CheckDefaultRadioButton(doInitCheck);
        }

        public override void NextItemInGb1()
        {
            // Moves focus to the control after the checked Em button, going forward with
            // wrap-around; the three methods below do the same for their own groups.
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

        public override void ReloadTexts(bool doInitCheck = true)
        {
            ReloadTexts(gbMifare, _registreraConfigurator.GetMifareConfiguration(), doInitCheck);
        }



        public override void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
        {

            base.Show(parent, registrator, changeTo);

            // Group titles and all four groups are set up only once, because the flag is set after
            // this block on every Show.
            if (!_IsPopulated)
            {
                gbEm.Text = GeneralStrings.Em4200;
                gbMifare.Text = GeneralStrings.Mifare;
                gbRadio.Text = GeneralStrings.Radio;
                gbLineEnding.Text = GeneralStrings.LineEndings;

                PopulateGb(_registreraConfigurator.GetEmConfiguration(), gbEm, string.Empty);
                PopulateGb(_registreraConfigurator.GetMifareConfiguration(), gbMifare, string.Empty);
                PopulateGb(_registreraConfigurator.GetRadioConfiguration(), gbRadio, string.Empty);
                PopulateGb(_registreraConfigurator.GetLineEndingConfiguration(), gbLineEnding, string.Empty);
            }

            _IsPopulated = true;
            // Radio-based enabling is applied before the Mifare rebuild and the DoormanDF pass.
            EnableDisableBasedOnRadio();
            ReloadTexts(true);
            EnableDisableBasedOnDoormanDF();
        }

        protected override void Rb_CheckedChanged(object sender, EventArgs e)
        {
            // Base handling runs first, then the enabling rules are applied again for the new
            // selection.
            base.Rb_CheckedChanged(sender, e);
            EnableDisableBasedOnRadio();
            EnableDisableBasedOnDoormanDF();

        }

        protected override void ReloadTexts(GroupBox gb, IList<NameId> config, bool doInitCheck)
        {
            // The group is emptied before PopulateGb, so each reload starts fresh; it ends by
            // applying the DoormanDF rule to the rebuilt group.
            ClearGb(gb);
            base.ReloadTexts(gb, config, doInitCheck);
            PopulateGb(config, gb, string.Empty);
            base.CheckDefaultRadioButton(true);
            EnableDisableBasedOnDoormanDF();
        }

        private void EnableDisableBasedOnRadio()
        {
            NameId selectedRadio = GetSelected("Radio");
            // A null selection counts as not InUse, so both groups are enabled; selecting the
            // InUse item disables gbEm and gbMifare.
            if (selectedRadio != null && selectedRadio.Id == Ralsaza.RegistreraConfig.Version.B1.RadioConfiguration.InUse.GetId())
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
