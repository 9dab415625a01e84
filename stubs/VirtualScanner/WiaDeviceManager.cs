// Stand-in for the DeviceManager of the Windows Image Acquisition automation library (COM "WIA.DeviceManager"):
// it lists one scanner, the virtual scanner as a WIA device.
namespace VirtualScanner
{
    public class WiaDeviceManager
    {
        public WiaVector DeviceInfos
        {
            get { return new WiaVector(new object[] { new WiaScanner() }); }
        }
    }
}
