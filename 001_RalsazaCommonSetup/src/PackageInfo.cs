/*
 * Plain data about one package: its name, version and type, plus its install and package sizes as
 * unsigned integers.
 */
using System;
using Ralsaza.Common.Setup.Enumerations;

namespace Ralsaza.Common.Setup
{
    public class PackageInfo
    {
        public uint InstallSize { get; set; }
        public string Name { get; set; }
        public uint PackageSize { get; set; }
        public Version Version { get; set; }
        public PackageType PackageType { get; set; }

    }
}
