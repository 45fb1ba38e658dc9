/*
 * Identical to the A6 line ending enum: bytes 0 to 2, with Never tagged NEV.
 */
namespace Ralsaza.RegistreraConfig.Version.B1
{
    [Enum(Id = "LineEnding")]
    public enum LineEndingMode : byte
    {
        [Enum(Id = "CAP")]
        FollowCapsLock = 0x00,

        [Enum(Id = "ALW")]
        Always = 0x01,

        [Enum(Id = "NEV")]
        Never = 0x02
    }
}
