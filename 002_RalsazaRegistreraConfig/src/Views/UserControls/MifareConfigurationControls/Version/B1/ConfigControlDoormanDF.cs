/*
 * Holds a B1 Mifare configuration and hands it out through the base property, forcing its type to
 * DOORMANDF. The control lays out no child controls, so everything it exposes comes from that
 * property.
 */
using System;
using System.Windows.Forms;

using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.B1
{
    internal class ConfigControlDoormanDF : MifareConfigurationBaseControl
    {
        /// <summary>
        /// Stays null until a getter call or the setter fills it. Setting null makes the next get
        /// build a fresh object.
        /// </summary>
        private IMifareConfiguration _configuration = null;
        public ConfigControlDoormanDF(bool hexOutputSupported)
        {
            InitializeComponent();
        }

        public override IMifareConfiguration MifareConfiguration
        {
            // The type is written on every read, so even an object passed to the setter with a
            // different CType comes back as DOORMANDF.
            get
            {
                if (_configuration == null)
                {
                    _configuration = new Ralsaza.RegistreraConfig.Version.B1.MifareConfiguration();
                }
                _configuration.CType = Ralsaza.RegistreraConfig.Protocol.ConfigType.DOORMANDF;
                return _configuration;
            }
            set
            {
                _configuration = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ConfigControlDoormanDF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConfigControlDoormanDF";
            this.Size = new System.Drawing.Size(536, 203);
            this.ResumeLayout(false);

        }
    }
}
