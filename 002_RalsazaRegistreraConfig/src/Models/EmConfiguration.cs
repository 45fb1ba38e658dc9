/*
 * EM output choices, numbered 0 for NotInUse through 8 for Assa.
 */
namespace Ralsaza.RegistreraConfig.Models
{
    public enum EmConfiguration 
    {
        NotInUse = 0,
        Ralsaza,
        FullIdDec,
        FullIdHex,
        Bewator8,
        Bewator13,
        Bewator16,
        Rco,
        Assa
    }
}
