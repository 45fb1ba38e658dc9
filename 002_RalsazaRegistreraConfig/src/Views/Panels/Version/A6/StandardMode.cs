/*
 * Shows the standard function mode as four tagged radio-button groups for EM4200, Mifare, Radio
 * and line endings. The Mifare group is rebuilt on every Show and every default check. Each
 * rebuild clears the group, lets the base class reload it, repopulates it and re-checks defaults
 * through the base implementation. The EM and Mifare groups are disabled while the in-use radio
 * configuration is selected. Each radio change also asks the main form to refresh its menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.A6;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using RadioConfiguration = Ralsaza.RegistreraConfig.Version.A6.RadioConfiguration;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls;
using Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.A6;
using Ralsaza.RegistreraConfig.Version;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version.A6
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

        MifareConfigurationBaseControl _currentControl;

        /// <summary>
        /// Reloads the Mifare group with doInitCheck set before the base default check, so that
        /// check runs against a freshly built Mifare list.
        /// </summary>
        public override void CheckDefaultRadioButton(bool doInitCheck = false)
        {
            ReloadTexts(true); // Include defaults
            base.CheckDefaultRadioButton(doInitCheck);
        }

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
        /// The default of true applies only to calls made through a StandardMode reference; a call
        /// through a FunctionModeBase reference takes whatever default the base declaration gives.
        /// </summary>
        public override void ReloadTexts(bool doInitCheck = true)
        {
            ReloadTexts(this.gbMifare, _registreraConfigurator.GetMifareConfiguration(), doInitCheck);
        }

        public override void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
        {
            base.Show(parent, registrator, changeTo);

            // The guard keeps repeated Show calls from adding the groups' buttons again; the steps
            // after it run on every call.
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
            EnableDisableBasedOnUsed();
            // The Mifare group is rebuilt on every Show, including the first, directly after it
            // was populated above.
            ReloadTexts(true);
        }

        override protected void Rb_CheckedChanged(Object sender, EventArgs e)
        {
            base.Rb_CheckedChanged(sender, e);
            EnableDisableBasedOnRadio();
            EnableDisableBasedOnUsed();
        }

        /// <summary>
        /// Clearing first keeps the repopulated buttons from being added next to the old ones. The
        /// final check calls base.CheckDefaultRadioButton directly, because this class's override
        /// calls ReloadTexts(true), which lands back here, so calling the override would recurse
        /// without end.
        /// </summary>
        override protected void ReloadTexts(GroupBox gb, IList<NameId> config, bool doInitCheck)
        {
            ClearGb(gb);
            base.ReloadTexts(gb, config, doInitCheck);
            this.PopulateGb(config, gb, "");
            base.CheckDefaultRadioButton(true);
        }

        /// <summary>
        /// EM and Mifare are disabled only when the Radio group's selected id equals the id of
        /// RadioConfiguration.InUse; with no selection they stay enabled.
        /// </summary>
        private void EnableDisableBasedOnRadio()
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
        /// Menu enabling lives on Program.MainForm, so this panel only triggers the main form's
        /// refresh after its selections change or it is shown.
        /// </summary>
        public void EnableDisableBasedOnUsed()
        {
            Program.MainForm.EnableDisableMenus();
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
            this.gbLineEnding.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbLineEnding.Name = "gbLineEnding";
            this.gbLineEnding.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbLineEnding.Size = new System.Drawing.Size(191, 289);
            this.gbLineEnding.TabIndex = 13;
            this.gbLineEnding.TabStop = false;
            this.gbLineEnding.Tag = "LineEnding";
            this.gbLineEnding.Text = "Lineending";
            // 
            // gbRadio
            // 
            this.gbRadio.Location = new System.Drawing.Point(388, 5);
            this.gbRadio.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbRadio.Name = "gbRadio";
            this.gbRadio.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbRadio.Size = new System.Drawing.Size(160, 289);
            this.gbRadio.TabIndex = 12;
            this.gbRadio.TabStop = false;
            this.gbRadio.Tag = "Radio";
            this.gbRadio.Text = "Radio";
            // 
            // gbMifare
            // 
            this.gbMifare.Location = new System.Drawing.Point(175, 5);
            this.gbMifare.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbMifare.Name = "gbMifare";
            this.gbMifare.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbMifare.Size = new System.Drawing.Size(207, 289);
            this.gbMifare.TabIndex = 11;
            this.gbMifare.TabStop = false;
            this.gbMifare.Tag = "Mifare";
            this.gbMifare.Text = "Mifare";
            // 
            // gbEm
            // 
            this.gbEm.Location = new System.Drawing.Point(8, 5);
            this.gbEm.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbEm.Name = "gbEm";
            this.gbEm.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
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
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "StandardMode";
            this.Size = new System.Drawing.Size(750, 299);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
