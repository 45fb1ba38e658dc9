/*
 * Supplies this product's default install directory to the shared settings.
 */
namespace SetupBA.Settings
{
    class Default : Ralsaza.Common.Setup.Helpers.Settings.Default
    {
        public override string DirectoryPath { get; } = @"C:\Program Files (x86)\Ralsaza\Registrera";
    }

}
