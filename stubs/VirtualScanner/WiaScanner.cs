// Stand-in for the DeviceInfo and Device objects of the Windows Image Acquisition automation library: the virtual
// scanner as a WIA scanner ("Virtual Scanner (WIA)"), with a sheet feeder (that can scan both sides) and a flatbed.
// Connect gives the device with its one scanning item.
namespace VirtualScanner
{
    public class WiaScanner
    {
        public const int Feeder = 1, Flatbed = 2, Duplex = 4;

        public WiaScanner()
        {
            Properties = new WiaVector(new object[]
            {
                new WiaProperty(2, "Unique Device ID", DeviceID, readOnly: true),
                new WiaProperty(7, "Name", "Virtual Scanner (WIA)", readOnly: true),
                new WiaProperty(3086, "Document Handling Capabilities", Feeder | Flatbed | Duplex, readOnly: true),
                new WiaProperty(3087, "Document Handling Status", Feeder, readOnly: true),
                new WiaProperty(3088, "Document Handling Select", Feeder, 3, new[] { Feeder, Flatbed, Duplex }),
                new WiaProperty(3096, "Pages", 0, 1) { SubTypeMin = 0, SubTypeMax = 1000, SubTypeStep = 1 },
            });
        }

        public string DeviceID { get { return "{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}\\VirtualScanner"; } }

        // WiaDeviceType.ScannerDeviceType.
        public int Type { get { return 1; } }

        public WiaVector Properties { get; private set; }

        public WiaVector Items { get; private set; }

        public WiaScanner Connect()
        {
            WiaScanner device = new WiaScanner();
            device.Items = new WiaVector(new object[] { new WiaScanItem(device) });
            return device;
        }

        internal int Value(int id)
        {
            return (int)((WiaProperty)Properties[id.ToString(System.Globalization.CultureInfo.InvariantCulture)]).Value;
        }
    }
}
