using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

// Burn's managed host looks up the bootstrapper application class through this attribute.
[assembly: BootstrapperApplication(typeof(SetupBA.AlmeLioBootstrapperApplication))]
