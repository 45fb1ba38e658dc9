using System;
using System.IO;
using Xunit;

namespace Ralsaza.RegistreraConfig.Tests
{
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ReaderCollection
    {
        public const string Name = "reader";
    }

    /// <summary>
    /// Plugs the reader stand-in (stubs/AtUsbHid, stubs/System.Management) in with the given
    /// firmware ("A3", "A6", "B1", "old"), or leaves it unplugged for null, and unplugs it on Dispose.
    /// </summary>
    public sealed class FakeReader : IDisposable
    {
        public readonly string DeviceFile = Path.Combine(Path.GetTempPath(), "registrera-test-device-" + Guid.NewGuid());
        public readonly string CardFile = Path.Combine(Path.GetTempPath(), "registrera-test-card-" + Guid.NewGuid());

        public FakeReader(string firmware)
        {
            Environment.SetEnvironmentVariable("REGISTRERA_STUB_DEVICE", DeviceFile);
            Environment.SetEnvironmentVariable("REGISTRERA_STUB_CARD", CardFile);
            if (firmware != null)
                Plug(firmware);
        }

        public void Plug(string firmware) => File.WriteAllText(DeviceFile, firmware + "\n");

        public void Unplug() => File.Delete(DeviceFile);

        public void Dispose()
        {
            Unplug();
            File.Delete(CardFile);
        }
    }
}
