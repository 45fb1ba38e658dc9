/*
 * B1 report bytes equal the A6 set: 0 to 13 in order, plus EnterBoot at 0xFF.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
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
