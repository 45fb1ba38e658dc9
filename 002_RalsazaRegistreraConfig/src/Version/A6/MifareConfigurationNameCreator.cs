/*
 * Builds display names for the device's stored Mifare configurations: a fixed resource name per
 * configuration number, optionally followed by a name from the configurator's list of id/name
 * pairs. Both lookups scan that list in order and stop at the first entry whose id matches.
 */
using System.Text;
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Resources;

namespace Ralsaza.RegistreraConfig.Version.A6
{
    class MifareConfigurationNameCreator
    {
        public string CreateName(RegistreraConfiguratorA6 configurator, MifareConfigurationNumber configurationNumber)
        {
            var nameIds = configurator.GetMifareConfiguration();

            // Resolved before the search, so a number without a default, such as Forth or
            // NotInUse, throws even when the list holds a matching id.
            var name = GetDefaultName(configurationNumber);
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(name);
            foreach (var nameId in nameIds)
            {
                if (nameId.Id == configurationNumber.GetId())
                {
                    stringBuilder.Append(" : ");
                    stringBuilder.Append(nameId.Name);
                    // For Second with a matching entry named X, the result is the Second resource
                    // name, " : ", then X.
                    return stringBuilder.ToString();
                }
            }
            return name;
        }

        public string GetNameById(RegistreraConfiguratorA6 configurator, string id)
        {
            var nameIds = configurator.GetMifareConfiguration();

            foreach (var nameId in nameIds)
            {
                if (nameId.Id == id)
                {
                    return nameId.Name;
                }
            }
            // No matching id gives an empty string rather than null.
            return string.Empty;
        }

        private static string GetDefaultName(MifareConfigurationNumber configuration)
        {
            switch (configuration)
            {
                case MifareConfigurationNumber.First:
                    return ConfigurationNames.Mf_First;

                case MifareConfigurationNumber.Second:
                    return ConfigurationNames.Mf_Second;

                case MifareConfigurationNumber.Third:
                    return ConfigurationNames.Mf_Third;
                default:
                    throw new GenericException("No default name defined for Mifareconfiguration " + configuration);
            }
        }
    }
}
