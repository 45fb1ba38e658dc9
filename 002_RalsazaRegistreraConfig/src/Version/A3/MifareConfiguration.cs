/*
 * Holds one Mifare read configuration as plain settable properties. Four data blocks and two keys
 * are created empty up front, the name starts empty, and the byte and flag settings are filled in
 * by the caller.
 */
namespace Ralsaza.RegistreraConfig.Version.A3
{
    using RegistreraConfig.Protocol;

    internal class MifareConfiguration : Version.Interface.IMifareConfiguration
    {
        public DataBlock Block1 { get; } = new DataBlock();
        public DataBlock Block2 { get; } = new DataBlock();
        public DataBlock Block3 { get; } = new DataBlock();
        public DataBlock Block4 { get; } = new DataBlock();
        public Key Key { get; set; } = new Key();
        public Key MadKey { get; set; } = new Key();
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Every new instance defaults to the UId config type, KeyA and an output length of 9; the
        /// other byte and bool properties start at zero and false.
        /// </summary>
        public MifareConfiguration()
        {
            this.CType = ConfigType.UId;
            this.KeyType = KeyType.KeyA;
            this.OutputLength = 9;
        }

        public byte ApplicationCode { get; set; }
        public byte Block { get; set; }
        public ConfigType CType { get; set; }
        public byte FullId { get; set; }
        public byte FunctionCluster { get; set; }
        public bool HexadecimalOutput { get; set; }
        public KeyType KeyType { get; set; }
        public byte OutputLength { get; set; }
        public bool ReversedOrder { get; set; }
        public byte Sector { get; set; }
    }
}
