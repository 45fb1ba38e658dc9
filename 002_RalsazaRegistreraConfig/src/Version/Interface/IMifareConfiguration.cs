/*
 * The shape of one Mifare configuration as properties: sector, block, key and key type, MAD key,
 * config type, output length, order and hex flags, and four data blocks. Block1 to Block4 have
 * getters only, so callers cannot replace them through this interface.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Version.Interface
{
    public interface IMifareConfiguration
    {
        byte ApplicationCode { get; set; }
        byte Block { get; set; }
        DataBlock Block1 { get; }
        DataBlock Block2 { get; }
        DataBlock Block3 { get; }
        DataBlock Block4 { get; }
        ConfigType CType { get; set; }
        byte FullId { get; set; }
        byte FunctionCluster { get; set; }
        bool HexadecimalOutput { get; set; }
        Key Key { get; set; }
        KeyType KeyType { get; set; }
        Key MadKey { get; set; }
        string Name { get; set; }
        byte OutputLength { get; set; }
        bool ReversedOrder { get; set; }
        byte Sector { get; set; }
    }
}
