using System;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.B1;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Views.UserControls.MifareConfigurationControls.Version.B1 {
    /// <summary>
    /// User control for sector configuration.
    /// </summary>
    internal partial class ConfigControlSector : MifareConfigurationBaseControl {
        /// <summary>
        /// The backing MifareConfiguration object.
        /// </summary>
        private IMifareConfiguration _configuration;
        private readonly bool _hexOutputSupported;

        /// <summary>
        /// Constructs a new ConfigControlSector instance.
        /// </summary>
        /// <param name="hexOutputSupported">True if output format is supported.</param>
        public ConfigControlSector(bool hexOutputSupported) {
            InitializeComponent();
            LoadStrings();
            this.outputFormatControl1.Visible = _hexOutputSupported = hexOutputSupported;
            // Applies the initial Hex state once, because the handler subscribed below only reacts
            // to later changes.
            this.OnOutputFormatChanged(this.outputFormatControl1, EventArgs.Empty);
            this.outputFormatControl1.ValueChanged += this.OnOutputFormatChanged;

            // set up data fields
            fieldSector.MinValue = 0x00;
            // Sector and block accept any byte, replacing the designer's 0 to 100 range.
            fieldSector.MaxValue = 0xFF;

            fieldBlock.MinValue = 0x00;
            fieldBlock.MaxValue = 0xFF;

            // Output length is limited to 1 through 16 (0x10).
            fieldLength.MinValue = 0x01;
            fieldLength.MaxValue = 0x10;
        }

        /// <summary>
        /// Gets or sets the MifareConfiguration backing this user control.
        /// </summary>
        public override IMifareConfiguration MifareConfiguration {
            get {
                // Returns the cached object after writing the control values into it, not a fresh
                // copy.
                return GetMifareConfiguration();
            }
            set {
                // Stored without a cast, so any IMifareConfiguration is kept and later reads write
                // into that same object.
                _configuration = value;
                fieldLength.Byte = value.OutputLength;
                keyControl.KeyAChecked = value.KeyType == KeyType.KeyA;
                keyControl.Bytes = value.Key.ByteArray;
                outputFormatControl1.Hex = value.HexadecimalOutput;
                fieldBlock.Byte = value.Block;
                fieldSector.Byte = value.Sector;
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
        /// Gets the MifareConfiguration object backing this user control.
        /// </summary>
        private IMifareConfiguration GetMifareConfiguration() {
            if (_configuration == null) {
                _configuration = new MifareConfiguration();
            }

            // The type is forced to Sector on every read.
            _configuration.CType = ConfigType.Sector;
            _configuration.OutputLength = fieldLength.Byte;
            // Hex is reported only when the reader supports it.
            _configuration.HexadecimalOutput = _hexOutputSupported && outputFormatControl1.Hex;
            _configuration.KeyType = keyControl.KeyAChecked ? KeyType.KeyA : KeyType.KeyB;

            var keyBytes = keyControl.Bytes;
            // The key must be exactly six bytes. When it is not, CType, OutputLength,
            // HexadecimalOutput and KeyType are already written to the cached object, while the
            // key, block, sector and data blocks keep their old values.
            if (keyBytes.Length != Key.KeyLength) {
                throw new System.FormatException("KeyControl return key with wrong number of bytes.");
            }

            _configuration.Key = new Key(keyBytes);
            _configuration.Block = fieldBlock.Byte;
            _configuration.Sector = fieldSector.Byte;

            // Block1 to Block4 are filled in place and must already exist.
            ExtractBlockData(_configuration.Block1, dataBlockControl1);
            ExtractBlockData(_configuration.Block2, dataBlockControl2);
            ExtractBlockData(_configuration.Block3, dataBlockControl3);
            ExtractBlockData(_configuration.Block4, dataBlockControl4);

            return _configuration;
        }

        /// <summary>
        /// Loads strings into the user control.
        /// </summary>
        private void LoadStrings() {
            fieldLength.NameText = MifareConfigStrings.Length;
            fieldBlock.NameText = MifareConfigStrings.Block;
            fieldSector.NameText = MifareConfigStrings.Sector;

            tabPage1.Text = MifareConfigStrings.Part + " " + 1;
            tabPage2.Text = MifareConfigStrings.Part + " " + 2;
            tabPage3.Text = MifareConfigStrings.Part + " " + 3;
            tabPage4.Text = MifareConfigStrings.Part + " " + 4;
        }

        /// <summary>
        /// Configures the datablock formatting settings based on output format.
        /// </summary>
        private void OnOutputFormatChanged(object sender, EventArgs e) {
            // In hex mode the per-block length and format options are hidden, but the getter still
            // reads their values.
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
