/*
 * Report type bytes for A3, 0 for Cfg2Reg through 10 for SetLineEnd.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A3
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
        SetLineEnd //SET_LINE
    }
}
