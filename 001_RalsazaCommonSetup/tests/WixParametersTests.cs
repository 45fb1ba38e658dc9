/*
 * Tests how WixParameters is shown on the confirmation page: translated name and group from the
 * view model's string table, the fallback name, and how PrintValue shows each kind of value. The
 * string tables are loaded before each test.
 */
using Ralsaza.Common.Setup.ViewModels;
using Ralsaza.Common.Setup.Wix;
using Xunit;

namespace Ralsaza.Common.Setup.Tests
{
    public class WixParametersTests
    {
        public WixParametersTests()
        {
            TranslationSourceTests.Source();
        }

        [Fact]
        public void NamesComeFromTheTableOfTheViewModel()
        {
            // The parameter made by DestinationFolderPageViewModel takes its name from that page's
            // table, and its group includes the product name passed in.
            WixParameters parameter = new DestinationFolderPageViewModel("DirectoryPath", "Registrera", @"C:\Ralsaza").WixDirectoryPath;

            Assert.Equal("Install folder", parameter.TranslatedName);
            Assert.Equal("Install folder for Registrera", parameter.GroupName);
        }

        [Fact]
        public void UntranslatedNameIsThePropertyName()
        {
            // With no text for "_wixPort", the name shown is "Port", taken from the member name
            // given.
            Assert.Equal("Port", new WixParameters("WEB_PORT", "80", callerMemberName: "_wixPort").TranslatedName);
        }

        /// <summary>
        /// A password shows eight asterisks, but "False" even with the password flag shows "No"; an
        /// install parameter shows "Install" for "true" and "Uninstall" for empty; a plain value is
        /// shown as it is.
        /// </summary>
        [Theory]
        [InlineData("secret", true, false, "********")]
        [InlineData("False", true, false, "No")]
        [InlineData("true", false, true, "Install")]
        [InlineData("", false, true, "Uninstall")]
        [InlineData("80", false, false, "80")]
        public void PrintValueMasksPasswordsAndTranslates(string value, bool isPassword, bool isInstallParam, string shown)
        {
            Assert.Equal(shown, new WixParameters("NAME", value, isPassword) { IsInstallParam = isInstallParam }.PrintValue);
        }
    }
}
