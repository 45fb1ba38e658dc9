/*
 * Builds display names for the numbered Mifare configurations. Each number has a resource default
 * name, which is extended with the name the configurator reports for the same id. A separate
 * method looks up a reported name by id alone.
 */
namespace Ralsaza.RegistreraConfig.Version.A3
{
    using System.Text;
    using Version.Interface;
    using Resources;
    using Exceptions;

    internal class MifareConfigurationNameCreator
    {
        public string CreateName(IRegistreraConfigurator configurator, MifareConfigurationNumber configurationNumber)
        {
            // A null configurator yields null rather than an exception.
            if (configurator != null)
            {
                var nameIds = configurator.GetMifareConfiguration();
                // The default name is resolved before the loop, so NotInUse or any number without
                // a default throws even when the configurator lists a name for it.
                string defaultName = GetDefaultName(configurationNumber);
                var sb = new StringBuilder();
                sb.Append(defaultName);
                foreach (var nameId in nameIds)
                {
                    // The first match wins; a stored name Door on First gives Mf_First's text
                    // followed by " : Door".
                    if (nameId.Id == EnumExtensions.GetId(configurationNumber))
                    {
                        sb.Append(" : ");
                        sb.Append(nameId.Name);
                        return sb.ToString();
                    }
                }

                // With no matching id the default name is returned on its own.
                return defaultName;
            }

            return null;
        }
        /// <summary>
        /// Returns the first stored name whose id equals the argument, or an empty string when none
        /// does.
        /// </summary>
        public string GetNameById(IRegistreraConfigurator configurator, string id)
        {
            var nameIds = configurator.GetMifareConfiguration();
            foreach (var nameId in nameIds)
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
                    return ConfigurationNames.Mf_First;
                case MifareConfigurationNumber.Second:
                    return ConfigurationNames.Mf_Second;
                case MifareConfigurationNumber.Third:
                    return ConfigurationNames.Mf_Third;
                default: throw new GenericException("No default name defined for Mifareconfiguration " + configuration.ToString());
            }
        }
    }
}
