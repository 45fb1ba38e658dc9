/*
 * Builds display names for the Mifare configurations. Each configuration number has a fixed
 * default name from the resources, and a custom name may be added from the list the configurator's
 * GetMifareConfiguration returns, matched by id string.
 */
using System;
using System.Text;
using Ralsaza.RegistreraConfig.Exceptions;

namespace Ralsaza.RegistreraConfig.Version.B1
{
	internal class MifareConfigurationNameCreator
	{
		/// <summary>
		/// Returns null when configurator is null. Otherwise it returns the default name, followed
		/// by " : " and the custom name when the first list entry whose Id equals
		/// configurationNumber.GetId() is found.
		/// </summary>
		public string CreateName(RegistreraConfiguratorB1 configurator, MifareConfigurationNumber configurationNumber)
		{
			if (configurator == null)
				return null;
			var names = configurator.GetMifareConfiguration();
			string defaultName = GetDefaultName(configurationNumber);
			StringBuilder sb = new StringBuilder();
			sb.Append(defaultName);
			foreach (NameId nameId in names)
			{
				if (nameId.Id == configurationNumber.GetId())
				{
					sb.Append(" : ");
					sb.Append(nameId.Name);
					return sb.ToString();
				}
			}

			return defaultName;
		}

		/// <summary>
		/// Returns the name of the first entry whose Id equals id, or an empty string when no entry
		/// matches.
		/// </summary>
		public string GetNameById(RegistreraConfiguratorB1 configurator, string id)
		{
			var names = configurator.GetMifareConfiguration();
			foreach (NameId nameId in names)
			{
				if (nameId.Id == id)
				{
					return nameId.Name;
				}
			}

			return string.Empty;
		}

		private static string GetDefaultName(MifareConfigurationNumber configuration)
		{
			switch (configuration)
			{
			    case MifareConfigurationNumber.First:
			    {
			        return Resources.ConfigurationNames.Mf_First;
			    }
			    case MifareConfigurationNumber.Second:
			    {
			        return Resources.ConfigurationNames.Mf_Second;
			    }
			    case MifareConfigurationNumber.Third:
			    {
			        return Resources.ConfigurationNames.Mf_Third;
			    }
			    case MifareConfigurationNumber.Forth:
			    {
			        return Resources.ConfigurationNames.Mf_Forth;
			    }
			}

			// Any enum value without a case above ends here, so a new configuration number needs a
			// resource name added to the switch.
			throw new GenericException("No default name defined for Mifareconfiguration " + configuration.ToString());
		}
	}
}
