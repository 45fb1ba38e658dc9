/*
 * Package formats; Unknown comes first, so it is the default value of an uninitialized field.
 */
namespace Ralsaza.Common.Setup
{
    public enum PackageType
    {
        Unknown,
        Exe,
        Msi
    }
}
