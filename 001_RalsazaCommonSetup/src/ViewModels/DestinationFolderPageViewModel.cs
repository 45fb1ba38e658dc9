/*
 * Holds the install folder for one package and publishes it through a WixParameters object whose
 * name and package are supplied at construction.
 */
using System.IO;
using Ralsaza.Common.Setup.Attributes;
using static Ralsaza.Common.Setup.Helpers.Settings;
using Ralsaza.Common.Setup.Wix;

namespace Ralsaza.Common.Setup.ViewModels
{
    public class DestinationFolderPageViewModel : BaseViewModel
    {
        #region Private members

        private readonly string _installParamName;
        private readonly string _packageName;

        private string _directoryPath = SettingsDefault.DirectoryPath;

        private WixParameters _wixDirectoryPath = new WixParameters(nameof(_wixDirectoryPath));

        #endregion

        #region Constructor

        public DestinationFolderPageViewModel(string installParamName, string packageName, string defaultDirectoryPath)
        {
            _installParamName = installParamName;
            _packageName = packageName;
            // A null default falls back to SettingsDefault.DirectoryPath joined with the package
            // name, so "Programs" and "Tool" give "Programs\Tool"; Path.Combine throws if the
            // package name is also null. The assignment goes through the property and replaces the
            // field initializer's value.
            DirectoryPath = defaultDirectoryPath ?? Path.Combine(SettingsDefault.DirectoryPath, _packageName);
        }

        #endregion

        #region Public properties

        public string DirectoryPath
        {
            get => _directoryPath;
            set
            {
                _directoryPath = value;
                PropertyIsChanged(nameof(DirectoryPath));
            }
        }

        public string InstallParamName => _installParamName;

        public string PackageName => _packageName;

        #endregion

        #region Wix properties

        [WixSuffix(true)]
        public WixParameters WixDirectoryPath
        {
            get
            {
                // Value, PackageName and Name are refreshed on each read, so the single cached
                // instance always mirrors the current folder.
                _wixDirectoryPath.Value = DirectoryPath;
                _wixDirectoryPath.PackageName = PackageName;
                _wixDirectoryPath.Name = InstallParamName;
                return _wixDirectoryPath;
            }
        }

        #endregion
    }
}
