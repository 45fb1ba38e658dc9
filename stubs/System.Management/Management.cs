// Stand-in for Windows WMI (System.Management), written from the program's callers: only the
// Win32_USBControllerDevice query. The attached reader is the one named in the file given by
// REGISTRERA_STUB_DEVICE (first line A3, A6, B1, or "old" for the older generation).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementBaseObject : IDisposable
    {
        private readonly string _path;

        internal ManagementBaseObject(string path)
        {
            _path = path;
        }

        public override string ToString() => _path;

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        private readonly List<ManagementBaseObject> _items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            _items = items;
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _query;

        public ManagementObjectSearcher(string query)
        {
            _query = query;
        }

        /// <summary>
        /// Lists the USB controller/device associations: a root hub, plus the reader while the
        /// device file exists.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            var items = new List<ManagementBaseObject>();
            // Any other query yields an empty collection, and the query's WHERE clause and
            // property list are ignored. Real WMI, by contrast, evaluates the whole WQL query
            // against the machine.
            if (_query.IndexOf("Win32_USBControllerDevice", StringComparison.OrdinalIgnoreCase) < 0)
                return new ManagementObjectCollection(items);

            items.Add(Association(@"USB\ROOT_HUB20\4&2E5E6A8&0"));
            var file = Environment.GetEnvironmentVariable("REGISTRERA_STUB_DEVICE");
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                var firmware = (File.ReadLines(file).FirstOrDefault() ?? "").Trim();
                if (firmware == "old")
                    items.Add(Association(@"USB\VID_10C4&PID_82C5\5&1A2B3C4D&0&1"));
                else if (firmware == "A3" || firmware == "A6" || firmware == "B1")
                    items.Add(Association(@"USB\VID_03EB&PID_2013\5&1A2B3C4D&0&1"));
            }
            return new ManagementObjectCollection(items);
        }

        private static ManagementBaseObject Association(string deviceId)
        {
            var ns = @"\\" + Environment.MachineName + @"\root\cimv2:";
            Func<string, string> quote = s => s.Replace(@"\", @"\\").Replace("\"", "\\\"");
            return new ManagementBaseObject(ns + "Win32_USBControllerDevice.Antecedent=\""
                + quote(ns + "Win32_USBController.DeviceID=\"" + quote(@"PCI\VEN_8086&DEV_1E2D&SUBSYS_00000000&REV_04\3&11583659&0&D0") + "\"")
                + "\",Dependent=\"" + quote(ns + "Win32_PnPEntity.DeviceID=\"" + quote(deviceId) + "\"") + "\"");
        }

        public void Dispose()
        {
        }
    }
}
