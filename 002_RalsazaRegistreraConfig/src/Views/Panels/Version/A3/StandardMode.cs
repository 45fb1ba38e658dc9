/*
 * Shows the standard function mode as four radio-button groups for EM4200, Mifare, Radio and
 * line-ending configurations. Each group box's Tag ("Em", "Mifare", "Radio", "LineEnding") matches
 * the group name passed to GetSelected and GetCheckedRadioButtonInGroupBox. Show fills the groups
 * once. On every Show and every radio change, the EM and Mifare groups are disabled while the
 * Radio group's selection is the in-use radio configuration. A reload rebuilds only the Mifare
 * group, after which the current selections are re-checked in all four groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version;
using Ralsaza.RegistreraConfig.Version.A3;
using Ralsaza.RegistreraConfig.Version.Interface;
using RadioConfiguration = Ralsaza.RegistreraConfig.Version.A3.RadioConfiguration;
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.A6;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version.A3
{
    public class StandardMode : FunctionModeBase
    {
        private System.Windows.Forms.GroupBox gbLineEnding;
        private System.Windows.Forms.GroupBox gbRadio;
        private System.Windows.Forms.GroupBox gbMifare;
        private System.Windows.Forms.GroupBox gbEm;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public StandardMode()
	    {
            InitializeComponent();
	    }

        /// <summary>
        /// Base handling runs first; then each group gets the button for the configurator's current
        /// id checked, with DontReactToChanges raised around the four calls and cleared after them.
        /// </summary>
        public override void CheckDefaultRadioButton(bool doInitCheck = false)
        {
            base.CheckDefaultRadioButton(doInitCheck);

            InternalChangeState.DontReactToChanges = true;
            CheckDefaultFor(this.gbEm, _registreraConfigurator.GetCurrentEmConfigurationId, "");
            CheckDefaultFor(this.gbMifare, _registreraConfigurator.GetCurrentMifareConfigurationId, "");
            CheckDefaultFor(this.gbRadio, _registreraConfigurator.GetCurrentRadioConfigurationId, "");
            CheckDefaultFor(this.gbLineEnding, _registreraConfigurator.GetCurrentLineEndingConfigurationId, "");
            InternalChangeState.DontReactToChanges = false;
        }

        /// <summary>
        /// Moves focus from the checked button to the next control in the EM group, going forward,
        /// not limited to tab stops, and wrapping from the last control to the first. NextItemInGb2
        /// to NextItemInGb4 do the same for the Mifare, Radio and line-ending groups.
        /// </summary>
        public override void NextItemInGb1()
        {
            this.gbEm.SelectNextControl(GetCheckedRadioButtonInGroupBox("Em"), true, false, false, true);
        }

        public override void NextItemInGb2()
        {
            this.gbMifare.SelectNextControl(GetCheckedRadioButtonInGroupBox("Mifare"), true, false, false, true);
        }

        public override void NextItemInGb3()
        {
            this.gbRadio.SelectNextControl(GetCheckedRadioButtonInGroupBox("Radio"), true, false, false, true);
        }

        public override void NextItemInGb4()
        {
            gbLineEnding.SelectNextControl(GetCheckedRadioButtonInGroupBox("LineEnding"), true, false, false, true);
        }

        /// <summary>
        /// Only the Mifare group is reloaded, from a freshly fetched Mifare list; doInitCheck is
        /// passed through to the group overload.
        /// </summary>
        public override void ReloadTexts(bool doInitCheck = false)
        {
            ReloadTexts(gbMifare, _registreraConfigurator.GetMifareConfiguration(), doInitCheck);
        }

        public override void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
        {
            base.Show(parent, registrator, changeTo);

            // The _IsPopulated guard keeps repeated Show calls from adding the groups' buttons
            // again, while the enable state below is still refreshed on every call.
            if (!_IsPopulated)
            {
                gbEm.Text = GeneralStrings.Em4200; // There's no DM4200
                gbMifare.Text = GeneralStrings.Mifare;
                gbRadio.Text = GeneralStrings.Radio;
                gbLineEnding.Text = GeneralStrings.LineEndings;

                PopulateGb(_registreraConfigurator.GetEmConfiguration(), gbEm, "");
                PopulateGb(_registreraConfigurator.GetMifareConfiguration(), gbMifare, "");
                PopulateGb(_registreraConfigurator.GetRadioConfiguration(), gbRadio, "");
                PopulateGb(_registreraConfigurator.GetLineEndingConfiguration(), gbLineEnding, "");
            }

            _IsPopulated = true;
            EnableDisableBasedOnRadio();
        }

        /// <summary>
        /// With nothing selected in the Radio group both groups stay enabled; they are disabled
        /// only when the selected id equals the id of RadioConfiguration.InUse.
        /// </summary>
        protected void EnableDisableBasedOnRadio()
        {
            var selectedRadio = GetSelected("Radio");

            if (selectedRadio != null && selectedRadio.Id == RadioConfiguration.InUse.GetId())
            {
                this.gbEm.Enabled = false;
                this.gbMifare.Enabled = false;
            }
            else
            {
                this.gbEm.Enabled = true;
                this.gbMifare.Enabled = true;
            }
        }

        /// <summary>
        /// Re-evaluated after each change so picking the in-use radio option disables EM and Mifare
        /// at once, and leaving it enables them again.
        /// </summary>
        override protected void Rb_CheckedChanged(Object sender, EventArgs e)
        {
            base.Rb_CheckedChanged(sender, e);
            EnableDisableBasedOnRadio();
        }

        /// <summary>
        /// After the base reload the group is populated from the new list, and
        /// CheckDefaultRadioButton re-checks the current selection in all four groups, not only the
        /// reloaded one.
        /// </summary>
        override protected void ReloadTexts(GroupBox gb, IList<NameId> config, bool doInitCheck)
        {
            base.ReloadTexts(gb, config, doInitCheck);
            PopulateGb(config, gb, "");
            CheckDefaultRadioButton();
        }

        private void gbMifare_Enter(object sender, EventArgs e)
        {

        }

        private void StandardMode_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbLineEnding = new System.Windows.Forms.GroupBox();
            this.gbRadio = new System.Windows.Forms.GroupBox();
            this.gbMifare = new System.Windows.Forms.GroupBox();
            this.gbEm = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // gbLineEnding
            // 
            this.gbLineEnding.Location = new System.Drawing.Point(555, 5);
            this.gbLineEnding.Margin = new System.Windows.Forms.Padding(4);
            this.gbLineEnding.Name = "gbLineEnding";
            this.gbLineEnding.Padding = new System.Windows.Forms.Padding(4);
            this.gbLineEnding.Size = new System.Drawing.Size(196, 289);
            this.gbLineEnding.TabIndex = 13;
            this.gbLineEnding.TabStop = false;
            this.gbLineEnding.Tag = "LineEnding";
            this.gbLineEnding.Text = "Lineending";
            // 
            // gbRadio
            // 
            this.gbRadio.Location = new System.Drawing.Point(388, 5);
            this.gbRadio.Margin = new System.Windows.Forms.Padding(4);
            this.gbRadio.Name = "gbRadio";
            this.gbRadio.Padding = new System.Windows.Forms.Padding(4);
            this.gbRadio.Size = new System.Drawing.Size(160, 289);
            this.gbRadio.TabIndex = 12;
            this.gbRadio.TabStop = false;
            this.gbRadio.Tag = "Radio";
            this.gbRadio.Text = "Radio";
            // 
            // gbMifare
            // 
            this.gbMifare.Location = new System.Drawing.Point(175, 5);
            this.gbMifare.Margin = new System.Windows.Forms.Padding(4);
            this.gbMifare.Name = "gbMifare";
            this.gbMifare.Padding = new System.Windows.Forms.Padding(4);
            this.gbMifare.Size = new System.Drawing.Size(205, 289);
            this.gbMifare.TabIndex = 11;
            this.gbMifare.TabStop = false;
            this.gbMifare.Tag = "Mifare";
            this.gbMifare.Text = "Mifare";
            this.gbMifare.Enter += new System.EventHandler(this.gbMifare_Enter);
            // 
            // gbEm
            // 
            this.gbEm.Location = new System.Drawing.Point(8, 5);
            this.gbEm.Margin = new System.Windows.Forms.Padding(4);
            this.gbEm.Name = "gbEm";
            this.gbEm.Padding = new System.Windows.Forms.Padding(4);
            this.gbEm.Size = new System.Drawing.Size(160, 289);
            this.gbEm.TabIndex = 10;
            this.gbEm.TabStop = false;
            this.gbEm.Tag = "Em";
            this.gbEm.Text = "EM4200";
            // 
            // StandardMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbLineEnding);
            this.Controls.Add(this.gbRadio);
            this.Controls.Add(this.gbMifare);
            this.Controls.Add(this.gbEm);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "StandardMode";
            this.Size = new System.Drawing.Size(755, 374);
            this.Load += new System.EventHandler(this.StandardMode_Load);
            this.ResumeLayout(false);

        }

        #endregion

    }

  }
