/*
 * Uses the same codes 0 to 10 as A3, then adds WriteEm 11, SetMode 12, SetInfo 13, and EnterBoot
 * set apart at 0xFF.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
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
        SetLineEnd, //SET_LINE
        WriteEm,    //WRITE_EM	
        SetMode,     //SET_MODE
        SetInfo,    //SET_SITE
        EnterBoot           = 0xFF
    }
}
