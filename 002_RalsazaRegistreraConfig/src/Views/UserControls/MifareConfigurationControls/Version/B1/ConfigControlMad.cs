using System;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.B1;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.B1 {
    /// <summary>
    /// Provides configuration control for MAD preset.
    /// </summary>
    internal partial class ConfigControlMad : MifareConfigurationBaseControl {
        /// <summary>
        /// The configuration object backing this user control.
        /// </summary>
        private MifareConfiguration _configuration;
        private readonly bool _hexOutputSupported;

        /// <summary>
        /// Constructs a ConfigControlMad instance.
        /// </summary>
        /// <param name="hexOutputSupported">True if hexadecimal is supported; otherwise false.</param>
        public ConfigControlMad(bool hexOutputSupported) {
            InitializeComponent();
            outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
            // Applies the initial Hex state to the data block tabs once, because the handler
            // subscribed below only reacts to later changes.
            this.OnOutputFormatChanged(this.outputFormatControl1, EventArgs.Empty);
            this.outputFormatControl1.ValueChanged += this.OnOutputFormatChanged;

            // set up data fields
            fieldFuncCluster.MinValue = 0x00;
            // These ranges replace the designer's 0 to 100 defaults, so application code and
            // function cluster accept any byte and are shown in hexadecimal.
            fieldFuncCluster.MaxValue = 0xFF;
            fieldAppCode.MinValue = 0x00;
            fieldAppCode.MaxValue = 0xFF;
            fieldAppCode.FormatHex = true;
            fieldFuncCluster.FormatHex = true;

            // Output length is limited to 1 through 16 (0x10).
            fieldLength.MinValue = 0x01;
            fieldLength.MaxValue = 0x10;

            fieldBlock.MinValue = 0x00;
            fieldBlock.MaxValue = 0xFF;
            
            LoadStrings();
        }

        /// <summary>
        /// Gets or sets the MifareConfiguration object backing this user control.
        /// </summary>
        public override IMifareConfiguration MifareConfiguration {
            // Each read copies the current control values into the same cached object and returns
            // it, so earlier references see the new values too. After a set, that object is the
            // one that was passed in.
            get {
                if (this._configuration == null) {
                    this._configuration = new MifareConfiguration();
                }

                // The type is forced to Mad on every read, whatever the object held when it was
                // set.
                _configuration.CType = ConfigType.Mad;

                _configuration.OutputLength = this.fieldLength.Byte;

                // Hexadecimal output is reported only when the reader supports it; otherwise
                // false even when Hex is true.
                _configuration.HexadecimalOutput = _hexOutputSupported && outputFormatControl1.Hex;
                _configuration.KeyType = this.keyControl.KeyAChecked ? KeyType.KeyA : KeyType.KeyB;
                _configuration.Key = new Key(this.keyControl.Bytes);

                _configuration.ApplicationCode = this.fieldAppCode.Byte;
                _configuration.FunctionCluster = this.fieldFuncCluster.Byte;
                _configuration.Block = this.fieldBlock.Byte;

                _configuration.MadKey = new Key(this.hbMadKey.Bytes);
                // The block objects are filled in place, so Block1 to Block4 must already exist on
                // the configuration.
                ExtractBlockData(_configuration.Block1, dataBlockControl1);
                ExtractBlockData(_configuration.Block2, dataBlockControl2);
                ExtractBlockData(_configuration.Block3, dataBlockControl3);
                ExtractBlockData(_configuration.Block4, dataBlockControl4);

                return this._configuration;
            }
            set {
                // The value must be a MifareConfiguration; any other IMifareConfiguration makes
                // this cast throw.
                this._configuration = (MifareConfiguration)value;
                this.fieldLength.Byte = value.OutputLength;
                this.outputFormatControl1.Hex = value.HexadecimalOutput;
                this.keyControl.KeyAChecked = value.KeyType == KeyType.KeyA;
                this.keyControl.Bytes = value.Key.ByteArray;

                this.fieldAppCode.Byte = value.ApplicationCode;
                this.fieldFuncCluster.Byte = value.FunctionCluster;
                this.fieldBlock.Byte = value.Block;
                this.hbMadKey.Bytes = value.MadKey.ByteArray;
                SetBlockData(value.Block1, dataBlockControl1);
                SetBlockData(value.Block2, dataBlockControl2);
                SetBlockData(value.Block3, dataBlockControl3);
                SetBlockData(value.Block4, dataBlockControl4);
            }
        }

        /// <summary>
        /// Extracts the data from datablock control.
        /// </summary>
        /// <param name="block">The target block.</param>
        /// <param name="control">The source DataBlockControl.</param>
        private static void ExtractBlockData(DataBlock block, DataBlockControl control) {
            block.Start = control.Start;
            block.End = control.End;
            block.Length = control.Length;
            block.Format = control.BlockFormat;
        }

        /// <summary>
        /// Sets the DataBlockControl data values based on the datablock object.
        /// </summary>
        /// <param name="block">The source block.</param>
        /// <param name="control">The target control to set the values on.</param>
        private static void SetBlockData(DataBlock block, DataBlockControl control) {
            control.Start = block.Start;
            control.End = block.End;
            control.Length = block.Length;
            control.BlockFormat = block.Format;
        }

        /// <summary>
        /// Loads strings into the user control.
        /// </summary>
        private void LoadStrings() {
            this.fieldLength.NameText = MifareConfigStrings.Length;
            this.fieldAppCode.NameText = MifareConfigStrings.ApplicationCode;
            this.fieldFuncCluster.NameText = MifareConfigStrings.FunctionCluster;
            this.fieldBlock.NameText = MifareConfigStrings.Block;
            this.lblMadKey.Text = MifareConfigStrings.MadKey;

            this.tabPage1.Text = MifareConfigStrings.Part + " " + 1;
            this.tabPage2.Text = MifareConfigStrings.Part + " " + 2;
            this.tabPage3.Text = MifareConfigStrings.Part + " " + 3;
            this.tabPage4.Text = MifareConfigStrings.Part + " " + 4;
        }


        /// <summary>
        /// Configures the datablock formatting settings based on output format.
        /// </summary>
        private void OnOutputFormatChanged(object sender, EventArgs e) {

            // In hex mode the per-block length and format options are hidden, but their values
            // stay in the controls and the getter still reads them.
            bool lengthSelectable = !this.outputFormatControl1.Hex;
            dataBlockControl1.LengthOptionVisible = lengthSelectable;
            dataBlockControl1.FormatOptionVisible = lengthSelectable;
            dataBlockControl2.LengthOptionVisible = lengthSelectable;
            dataBlockControl2.FormatOptionVisible = lengthSelectable;
            dataBlockControl3.LengthOptionVisible = lengthSelectable;
            dataBlockControl3.FormatOptionVisible = lengthSelectable;
            dataBlockControl4.LengthOptionVisible = lengthSelectable;
            dataBlockControl4.FormatOptionVisible = lengthSelectable;
        }
    }
}
