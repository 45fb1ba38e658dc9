namespace Ralsaza.RegistreraConfig.Protocol
{
    /// <summary>
    /// One part of the output: the range of bytes taken from the card and how they are formatted.
    /// </summary>
    public class DataBlock
    {
        public byte Start { get; set; }
        public byte End { get; set; }
        public byte Length { get; set; }
        public BlockFormat Format { get; set; }
    }
}
