/*
 * Same bytes 0 to 2 as A3, but Never is tagged NEV instead of NOT.
 */
namespace Ralsaza.RegistreraConfig.Version.A6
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
