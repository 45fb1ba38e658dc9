using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Version.A6
{
    /// <summary>
    /// Settings for one Mifare card-reading setup; the constructor sets the defaults, UId config
    /// type and KeyA, and the other bytes start at zero.
    /// </summary>
    class MifareConfiguration : IMifareConfigurationA6
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MifareConfiguration()
        {
            CType = ConfigType.UId;
            KeyType = KeyType.KeyA;
            // The default output length is 0x09, which is 9 in decimal.
            OutputLength = 0x09;
        }

        /// <summary>
        /// Gets or sets the application code.
        /// </summary>
        public byte ApplicationCode { get; set; }

        /// <summary>
        /// Gets or sets the block.
        /// </summary>
        public byte Block { get; set; }
        
        /// <summary>
        /// Gets the block 1.
        /// </summary>
        public DataBlock Block1 { get; } = new DataBlock();

        /// <summary>
        /// Gets the block 2.
        /// </summary>
        public DataBlock Block2 { get; } = new DataBlock();

        /// <summary>
        /// Gets the block 3.
        /// </summary>
        public DataBlock Block3 { get; } = new DataBlock();

        /// <summary>
        /// Gets the block 4.
        /// </summary>
        public DataBlock Block4 { get; } = new DataBlock();

        /// <summary>
        /// Gets or sets the config type.
        /// </summary>
        public ConfigType CType { get; set; }

        /// <summary>
        /// Gets or sets the configuration mode.
        /// </summary>
        public byte ConfigurationMode { get; set; } = 0;

        /// <summary>
        /// Gets or sets the em mf config.
        /// </summary>
        public byte EmMfConfig { get; set; } = 0;

        /// <summary>
        /// Gets or sets the full id.
        /// </summary>
        public byte FullId { get; set; }

        /// <summary>
        /// Gets or sets the function mode change.
        /// </summary>
        public byte FunctionModeChange { get; set; } = 0;

        /// <summary>
        /// Gets or sets the function cluster.
        /// </summary>
        public byte FunctionCluster { get; set; }

        /// <summary>
        /// Gets or sets the hexadecimal output.
        /// </summary>
        public bool HexadecimalOutput { get; set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public Key Key { get; set; } = new Key();

        /// <summary>
        /// Gets or sets the key type.
        /// </summary>
        public KeyType KeyType { get; set; }

        /// <summary>
        /// Gets or sets the mad key.
        /// </summary>
        public Key MadKey { get; set; } = new Key();

        /// <summary>
        /// Gets or sets the output length.
        /// </summary>
        public byte OutputLength { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the reversed order.
        /// </summary>
        public bool ReversedOrder { get; set; }

        /// <summary>
        /// Gets or sets the sector.
        /// </summary>
        public byte Sector { get; set; }
    }
}
