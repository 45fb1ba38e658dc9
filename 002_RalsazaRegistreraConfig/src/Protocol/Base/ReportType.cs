/*
 * Base report codes run 0 to 10 and match the A3 set value for value.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal enum ReportType : byte
    {
        Cfg2Reg = 0,
        Cfg2Card,
        WriteBlk,
        ReadBlk,
        ReadInfo,
        SetEmCfg,
        SetMfCfg,
        SetRfCfg,
        Set2Default,
        ReadMfCfg,
        SetLineEnd,
    }
}
