/*
 * Holds process-wide setup state in static properties. This includes the running executable's
 * name, values assigned elsewhere, details of an old installation, and one replaceable set of
 * default values. Every Default property is virtual and get-only, so changed defaults come from a
 * subclass. OverrideDefault then swaps that subclass in as the whole SettingsDefault instance.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Ralsaza.Common.Setup.Helpers
{
	public static class Settings
	{
		/// <summary>
		/// Recomputed on every read and reduced to the file name only, so a path ending in
		/// \setup.exe yields "setup.exe".
		/// </summary>
		public static string ApplicationRunName { get { return Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName); } }
		public static string ApplicationName { get; set; }
		public static string ApplicationVersion { get; set; }
		public static string FullProductVersion { get; set; }
		/// <summary>
		/// The setter is private, so OverrideDefault is the only way to replace the initial base
		/// instance.
		/// </summary>
		public static Default SettingsDefault { get; private set; } = new Default();
		public static bool OldInstallationExists { get; set; }
		public static Guid? OldInstallerProductCode { get; set; }
		public static string OldInstallerUpgradeCode { get; set; }

		/// <summary>
		/// Replaces rather than merges. Any property the passed subclass does not override keeps
		/// its base value.
		/// </summary>
		public static void OverrideDefault(Default settingsDefault)
		{
			SettingsDefault = settingsDefault;
		}

		public class Default
		{
			public virtual string Admin_Login { get; } = "admin";
			public virtual string Admin_Password { get; } = "admin";
			public virtual string DatabaseConnectionSettings_DatabaseName { get; } = "MultiAccess";
			public virtual string DatabaseConnectionSettings_DatabaseServer { get; } = @"localhost\sqlexpress";
			/// <summary>
			/// It has no initializer, so it defaults to false.
			/// </summary>
			public virtual bool DatabaseConnectionSettings_IntegratedSecurityIsChecked { get; }
			public virtual string DatabaseConnectionSettings_Login { get; } = "AUSR_RalsazaWeb";
			public virtual string DatabaseConnectionSettings_Password { get; } = "<database-password>";
			public virtual string DirectoryPath { get; } = @"C:\Program Files (x86)\Ralsaza";
			public virtual string ExtLogin_Hash { get; } = @"ABC123";
			public virtual string IISPage_ApplicationPool { get; } = @"RalsazaWebApplications";
			public virtual string IISPage_DirectoryPath { get; } = @"C:\Program Files (x86)\Ralsaza";
			public virtual string IISPage_Port { get; } = "80";
			public virtual string IISPage_SiteName { get; } = "Default Website";
			public virtual string IISPage_VirtualDirectory { get; } = "RalsazaVirtualDiectory";
			public virtual string Log_Path { get; } = @"${SystemDrive}\Logs\@ApplicationName.log";
			public virtual int StepTitleSize { get; } = 14;
		}
	}
}
