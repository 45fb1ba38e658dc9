using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Deployment.WindowsInstaller.Package;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;


namespace Ralsaza.Common.Setup
{
    /// <summary>
    /// Extracts and installs an MSI from the bundle
    /// </summary>
    internal class MsiFileExtractor
    {
        // Bundle Path
        private readonly string _bundlePath;

        // Msi Name and featureSet
        private readonly Dictionary<(string msiName, string targetFolder), List<string>> _msiAndFeaturesToInstall;

        /// <summary>
        /// Reads the bundle's original source path from the engine, so unbinding works on the
        /// launched bundle file.
        /// </summary>
        public MsiFileExtractor(BootstrapperApplication bootstrapperApplication)
        {
            this._bundlePath = bootstrapperApplication.Engine.StringVariables["WixBundleOriginalSource"];
            this._msiAndFeaturesToInstall=new Dictionary<(string msiName, string targetFolder), List<string>>();
        }

        public void AddMsi((string msiName, string targetFolder) msi, List<string> feature)
        {
            // Dictionary.Add throws if the same msi name and target folder pair is added twice.
            this._msiAndFeaturesToInstall.Add(msi, feature);
        }

        public bool RunInstall()
        {
            // Nothing queued means no unbind and no temp folder; callers see false.
            if (_msiAndFeaturesToInstall.Count==0)
            {
                return false;
            }
            // Get a temp directory path
            string unbindDirectory = Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());

            try
            {
                // Extract all contents from the bundle using Unbinder
                this.ExtractComponentInstallersFromBundle(this._bundlePath,unbindDirectory);
            
                // Loop through our msi collection and extract and install the MSI
                foreach (var (msiName,targetFolder) in _msiAndFeaturesToInstall.Keys)
                {
                    var featureSet= _msiAndFeaturesToInstall[(msiName,targetFolder)];
                    this.InstallPackage(unbindDirectory,msiName, featureSet, targetFolder);
                
                }
            }
            finally
            {
                // Clean up extracted files folder, also when unbinding or an install threw
                if (Directory.Exists(unbindDirectory))
                {
                    var dir = new DirectoryInfo(unbindDirectory);
                    // Extracted files can carry the read-only attribute, which makes Directory.Delete
                    // fail, so it is cleared first.
                    this.ClearReadOnly(dir);
                    Directory.Delete(unbindDirectory, true);
                }
            }

            return true;

        }
        // Removes readonly flag from all files in the given DirectoryInfo
        void ClearReadOnly(DirectoryInfo directory)
        {
            // Clears the flag on the folder itself, then on every file, then recurses, so a whole
            // tree becomes deletable.
            directory.Attributes &= ~System.IO.FileAttributes.ReadOnly;
            foreach (FileInfo fi in directory.GetFiles())
            {
                fi.Attributes &= ~System.IO.FileAttributes.ReadOnly;
            }
            foreach (DirectoryInfo di in directory.GetDirectories())
            {
                this.ClearReadOnly(di);
            }
        }

        /// <summary>
        /// Unbind the all the MSI's from the bundle to a temp folder
        /// </summary>
        /// <param name="bundlePath"></param>
        /// <param name="tmpFolder"></param>
        void ExtractComponentInstallersFromBundle(string bundlePath, string tmpFolder)
        {
            // Declared outside the try so the finally block can reach it even when construction
            // throws.
            Microsoft.Tools.WindowsInstallerXml.Unbinder unbinder = default;
            try
            {
                unbinder = new Microsoft.Tools.WindowsInstallerXml.Unbinder();

                // This call extracts * everything * inside the bundle to the folder
                // specified in OutputDirectory
                unbinder.Unbind(bundlePath, Microsoft.Tools.WindowsInstallerXml.OutputType.Bundle, tmpFolder);
            }
            finally
            {
                // Removes the unbinder's own scratch files whether Unbind succeeded or threw.
                if( unbinder != null )
                    unbinder.DeleteTempFiles();
            }
            
        }

        /// <summary>
        /// Extracts the files of the features set to install level 1
        /// </summary>
        /// <param name="session"></param>
        /// <param name="msiPackage"></param>
        /// <param name="targetFolder"></param>
        void ExtractPackageFiles(Session session, InstallPackage msiPackage, string targetFolder)
        {
            // The set is shared across features, so a file belonging to several selected features
            // is collected once, but files already extracted are passed again on each later
            // selected feature.
            HashSet<string> selectedFiles = new HashSet<string>();
            foreach (FeatureInfo featureInfo in session.Features)
            {
                // Level 1 marks a feature chosen by UpdateMSIFeatureTableToSetInstallableFeatures;
                // all others were set to 100. First throws if the feature has no row.
                if (msiPackage.ExecuteIntegerQuery("SELECT `Level` FROM `Feature` WHERE `Feature` = ?", featureInfo.Name).First() == 1)
                {
                    IList<string> featureComponents;
                    featureComponents = msiPackage.ExecuteStringQuery("SELECT `Component_` FROM `FeatureComponents` WHERE `Feature_` = ?", featureInfo.Name);
                    // Only components the session knows about are used, matched by name against
                    // the feature's component list.
                    foreach (ComponentInfo component in session.Components.Where(cp => featureComponents.Contains(cp.Name)))
                    {
                        foreach (string file in msiPackage.ExecuteStringQuery("SELECT `File` FROM `File` WHERE `Component_` = ?", component.Name))
                        {
                            selectedFiles.Add(file);
                        }
                    }
                    // Extraction goes to the package's WorkingDirectory, which InstallPackage set
                    // to the target folder.
                    msiPackage.ExtractFiles(selectedFiles);
                }
            }
            // Extraction leaves a WITEMP folder under the target; it is removed, clearing
            // read-only flags first so the delete succeeds.
            var dir = Path.Combine(targetFolder, "WITEMP");
            if (Directory.Exists(dir))
            {
                var dirinfo = new DirectoryInfo(dir);
                this.ClearReadOnly(dirinfo);
                Directory.Delete(dir, true);
            }
        }



        /// <summary>
        /// Extract an MSI and install the features
        /// </summary>
        /// <param name="workingDir"></param>
        /// <param name="msiName"></param>
        /// <param name="featuresToInclude"></param>
        void InstallPackage(string workingDir, string msiName, List<string> featuresToInclude, string targetFolder)
        {
            // Build up path to msi file
            string msiFilePath = Path.Combine(Path.Combine(workingDir, "AttachedContainer"), msiName);

            // Messages go to the console, not to the wizard UI.
            Console.WriteLine("Extracting package: {0}", msiName);

            // Open our MSI database in Transact mode, generate a Session Object
            using (InstallPackage msiPackage = new InstallPackage(msiFilePath, DatabaseOpenMode.Transact) { WorkingDirectory = targetFolder })
            {
                // Update the MSIs database to use a new TargetFolder to extract to
                this.UpdateMSIDirectoryTableToUseNewApplicationFolder(msiPackage, targetFolder);

                // Update the MSIs database to set InstallFeatures and resolve conditional requirements in Feats
                this.UpdateMSIFeatureTableToSetInstallableFeatures(msiPackage, featuresToInclude);

                // Disable internal UI for extraction
                InstallUIOptions previousUILevel = Installer.SetInternalUI(
                    InstallUIOptions.Silent);
                // The try/finally restores the caller's UI level even if opening the session or
                // extraction throws.
                try
                {
                    // Run extraction logic
                    using (Session session = Installer.OpenPackage(msiPackage, true))
                    {
                        // Runs before extraction so session state is set before files are chosen.
                        this.SetEngineVarsInSession(session);
                        this.ExtractPackageFiles(session, msiPackage, targetFolder);
                    }
                }
                finally
                {
                    // Reset UI to Previous value
                    Installer.SetInternalUI(previousUILevel);
                }
            }
        }

        void SetEngineVarsInSession(Session session)
        {
        }

        /// <summary>
        /// Update the MSI database Directory Table to use our new Application Folder 
        /// </summary>
        /// <param name="msiPackage"></param>
        /// <param name="targetFolder"></param>
        void UpdateMSIDirectoryTableToUseNewApplicationFolder(InstallPackage msiPackage, string targetFolder)
        {
            // Only a Directory row keyed INSTALLFOLDER is redirected; packages without it keep
            // their own layout.
            var directoryToUse = "INSTALLFOLDER";
            if (msiPackage.Directories.ContainsKey(directoryToUse))
            {
                using (var record = new Record(targetFolder, directoryToUse))
                {
                    msiPackage.Execute("UPDATE `Directory` SET `DefaultDir` = ? WHERE `Directory` = ?", record);
                }
            }
            // The update and commit run whether or not the row existed.
            msiPackage.UpdateDirectories();// must do this for install to pay attention to new location
            msiPackage.Commit();
        }

        void UpdateMSIFeatureTableToSetInstallableFeatures(InstallPackage database, List<string> featuresToInstall)
        {
            // An empty list leaves every feature level as authored, so extraction then uses the
            // package's own level 1 features.
            if (!featuresToInstall.Any())
            {
                return;
            }

            List<string> packageFeatures = new List<string>();
            if (database.Tables.Contains("Feature"))
            {
                packageFeatures.AddRange(database.ExecuteStringQuery("SELECT `Feature` FROM `Feature`"));
                foreach (string feat in packageFeatures)
                {
                    // Level 1 marks a requested feature; 100 marks the rest so ExtractPackageFiles
                    // skips them.
                    var setLevelTo = featuresToInstall.Contains(feat) ? 1 : 100;
                    Console.WriteLine("Setting feature {0} to install level {1}", feat, setLevelTo);
                    using (Record record = new Record(setLevelTo, feat))
                    {
                        database.Execute("UPDATE `Feature` SET `Level` = ? WHERE `Feature` = ?", record);
                    }
                }

            }
            else
            {
                // A package without a Feature table cannot have features chosen, so this aborts
                // the install.
                throw new System.Exception("Feature table not found");
            }
            database.Commit();
        }

     
    }
}
