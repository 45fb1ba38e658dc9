/*
 * Line ending bytes 0 to 2, each with a three-letter Id; Never here uses NOT.
 */
namespace Ralsaza.RegistreraConfig.Version.A3
{
    [Enum(Id = "LineEnding")]
    public enum LineEndingMode : byte
    {
        [Enum(Id = "CAP")]
        FollowCapsLock = 0x00,

        [Enum(Id = "ALW")]
        Always = 0x01,

        [Enum(Id = "NOT")]
        Never = 0x02
    }
}
