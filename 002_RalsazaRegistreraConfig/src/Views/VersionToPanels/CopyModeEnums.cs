namespace Ralsaza.RegistreraConfig.Views.VersionToPanels
{
    /// <summary>
    /// The function mode change a copy panel asks for (the device's FunctionModeChange byte).
    /// </summary>
    public enum DevelopmentType : byte
    {
        A6_CopyEm = 1,
        A6_CopyMifare = 2
    }

    /// <summary>
    /// Configuration mode bytes of the Copy Mifare panel (the device's ConfigurationMode byte).
    /// </summary>
    public enum MifareOutConfiguration : byte
    {
        ReadFromEmWriteToMfAndBit = 1,
        MfAndBit = 3,
        OutToEmAndBit = 5
    }

    /// <summary>
    /// Configuration mode bytes of the Copy EM panel (the device's ConfigurationMode byte).
    /// </summary>
    public enum MifareEmOutConfiguration : byte
    {
        ReadFromEmWriteToMfAndBit = 1,
        MfAndEmAndBit = 2,
        EmAndBit = 4,
        MfAndEmAndBitButNotReadingAndWriting = 6
    }
}
