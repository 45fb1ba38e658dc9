/*
 * Kinds of setup operation, separating upgrade from downgrade at the major, minor, build and
 * revision version levels.
 */
namespace Ralsaza.Common.Setup.Enumerations
{
    public enum Operation
    {
        None,
        MajorUpgrade,
        MajorDowngrade,
        MinorUpgrade,
        MinorDowngrade,
        BuildUpgrade,
        BuildDowngrade,
        RevisionUpgrade,
        RevisionDowngrade,
        Repair,
        Install,
        Remove
    }
}
