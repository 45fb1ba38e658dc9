/*
 * Shows a combined mode panel with four option groups, EM, Mifare, radio and line ending, each
 * filled with radio buttons from the configurator. Show fills the groups once and can force the
 * default EM and Mifare choices. It then rebuilds the Mifare group, so that group's checked button
 * comes from the active configuration. Choosing the radio option whose id matches
 * RadioConfiguration.InUse disables the EM and Mifare groups, and every radio toggle checks this
 * again. The base Show must run first, since it stores the configurator and the enum-to-id list
 * that the later steps read.
 */
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Version.B1;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version.B1
{
    public class CombiMode : FunctionModeBase
    {
        /// <summary>
        /// The four group boxes are found by the Tag strings set in InitializeComponent, such as
        /// "Mifare", so those tags must match the ids passed to GetSelected and
        /// GetCheckedRadioButtonInGroupBox.
        /// </summary>
        private GroupBox gbLineEnding;
        private GroupBox gbRadio;
        private GroupBox gbMifare;
        private GroupBox gbEm;
        private IContainer components = null;

        public CombiMode() : base()
        {
            InitializeComponent();
        }

        public override void CheckDefaultRadioButton(bool doInitCheck = false)
        {
            // Rebuilding the Mifare group first means the base marking step then checks and colors
            // the active entry among the fresh buttons.
            ReloadTexts(true);
            base.CheckDefaultRadioButton(doInitCheck);
        }

        public override void ReloadTexts(bool doInitCheck = true)
        {
            ReloadTexts(gbMifare, _registreraConfigurator.GetMifareConfiguration(), doInitCheck);
        }

        /// <summary>
        /// Gb1 to Gb4 map to EM, Mifare, Radio and LineEnding in that order; focus moves forward
        /// from the checked button, ignoring tab stops and wrapping past the last control.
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

            // Group titles and buttons are built only on the first Show; later calls reuse them,
            // and the Mifare group is rebuilt below in any case.
            if (!_IsPopulated)
            {
                gbEm.Text = GeneralStrings.Em4200;
                gbMifare.Text = GeneralStrings.Mifare;
                gbRadio.Text = GeneralStrings.Radio;
                gbLineEnding.Text = GeneralStrings.LineEndings;

                PopulateGbB1(_registreraConfigurator.GetEmConfiguration(), gbEm, EmConfiguration.FullIdDec);
                PopulateGbB1(_registreraConfigurator.GetMifareConfiguration(), gbMifare, MifareConfigurationNumber.First);
                PopulateGb(_registreraConfigurator.GetRadioConfiguration(), gbRadio, string.Empty);
                PopulateGb(_registreraConfigurator.GetLineEndingConfiguration(), gbLineEnding, string.Empty);
            }

            _IsPopulated = true;

            // Setting Checked on a button that is already checked raises no event, so the explicit
            // Changed call reports each default either way.
            if (changeTo)
            {
                RadioButton rb = GetRadioButtonWithIdInGroupBox(gbEm, EmConfiguration.FullIdDec.GetId());
                rb.Checked = true;
                InternalChangeState.Changed((NameId)rb.Tag);

                rb = GetRadioButtonWithIdInGroupBox(gbMifare, MifareConfigurationNumber.First.GetId());
                rb.Checked = true;
                InternalChangeState.Changed((NameId)rb.Tag);
            }

            EnableDisableBasedOnRadio();
            // Rebuilding the Mifare group here removes the default just forced above;
            // SetColorOnActiveConfiguration then checks whichever entry the enum-to-id list names,
            // if any.
            ReloadTexts(true);
        }

        protected override void Rb_CheckedChanged(object sender, System.EventArgs e)
        {
            base.Rb_CheckedChanged(sender, e);
            EnableDisableBasedOnRadio();
        }

        /// <summary>
        /// Clears the group, fills it with no button checked, then lets the base mark the active
        /// configuration and re-evaluates the DoormanDF menu state.
        /// </summary>
        protected override void ReloadTexts(GroupBox gb, IList<NameId> config, bool doInitCheck)
        {
            ClearGb(gb);
            base.ReloadTexts(gb, config, doInitCheck);
            PopulateGb(config, gb, string.Empty);
            base.CheckDefaultRadioButton(true);
            EnableDisableBasedOnDoormanDF();
        }

        private void EnableDisableBasedOnRadio() 
        {
            // With nothing selected in the radio group, nid is null and both groups stay enabled.
            NameId nid = GetSelected("Radio");
            if (nid != null && nid.Id == RadioConfiguration.InUse.GetId())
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            gbLineEnding = new GroupBox();
            gbRadio = new GroupBox();
            gbMifare = new GroupBox();
            gbEm = new GroupBox();
            SuspendLayout();
            // 
            // gbLineEnding
            // 
            gbLineEnding.Location = new Point(555, 5);
            gbLineEnding.Margin = new Padding(4);
            gbLineEnding.Name = "gbLineEnding";
            gbLineEnding.Padding = new Padding(4);
            gbLineEnding.Size = new Size(191, 289);
            gbLineEnding.TabIndex = 17;
            gbLineEnding.TabStop = false;
            gbLineEnding.Tag = "LineEnding";
            gbLineEnding.Text = "Lineending";
            // 
            // gbRadio
            // 
            gbRadio.Location = new Point(388, 5);
            gbRadio.Margin = new Padding(4);
            gbRadio.Name = "gbRadio";
            gbRadio.Padding = new Padding(4);
            gbRadio.Size = new Size(160, 289);
            gbRadio.TabIndex = 16;
            gbRadio.TabStop = false;
            gbRadio.Tag = "Radio";
            gbRadio.Text = "Radio";
            // 
            // gbMifare
            // 
            gbMifare.Location = new Point(175, 5);
            gbMifare.Margin = new Padding(4);
            gbMifare.Name = "gbMifare";
            gbMifare.Padding = new Padding(4);
            gbMifare.Size = new Size(207, 289);
            gbMifare.TabIndex = 15;
            gbMifare.TabStop = false;
            gbMifare.Tag = "Mifare";
            gbMifare.Text = "Mifare";
            // 
            // gbEm
            // 
            gbEm.Location = new Point(8, 5);
            gbEm.Margin = new Padding(4);
            gbEm.Name = "gbEm";
            gbEm.Padding = new Padding(4);
            gbEm.Size = new Size(160, 289);
            gbEm.TabIndex = 14;
            gbEm.TabStop = false;
            gbEm.Tag = "Em";
            gbEm.Text = "EM4200";
            // 
            // CombiMode
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gbLineEnding);
            Controls.Add(gbRadio);
            Controls.Add(gbMifare);
            Controls.Add(gbEm);
            Margin = new Padding(5);
            Name = "CombiMode";
            Size = new Size(750, 299);
            ResumeLayout(false);
        }
    }
}
