/*
 * Picks the configurator singleton for a firmware version string using culture-aware string
 * comparison. "B1" is matched exactly first, because it also compares above "A6" and would
 * otherwise get the A6 configurator. A3 and older always get reload false.
 */
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Models;
using Ralsaza.RegistreraConfig.Protocol;
using System;
using Ralsaza.RegistreraConfig.Version.A3;
using Ralsaza.RegistreraConfig.Version.A6;
using Ralsaza.RegistreraConfig.Version.B1;

namespace Ralsaza.RegistreraConfig.Factories
{
    public static class RegistreraConfiguratorFactory
    {
        public static IRegistreraConfigurator Create(string firmwareVersion, bool reload)
        {
            if (firmwareVersion == "B1")
            {
                return RegistreraConfiguratorB1.GetInstance(reload);
            }            
			if (firmwareVersion.CompareTo("A3") <= 0)
            {
                return RegistreraConfiguratorA3.GetInstance(false);
            }
			if (firmwareVersion.CompareTo("A6") >= 0)
            {
                return RegistreraConfiguratorA6.GetInstance(reload);
            }
            // Versions between A3 and A6, such as A4, get null.
            return null;
        }
    }
}
