/*
 * Named byte codes for block layouts, from HighNibbleMsb at 0 through HexMsb at 5.
 */
namespace Ralsaza.RegistreraConfig
{
    public enum BlockFormat : byte
    {
        HighNibbleMsb = 0,
        HighNibbleLsb,
        LowNibbleMsb,
        LowNibbleLsb,
        HexLsb,
        HexMsb
    }
}
