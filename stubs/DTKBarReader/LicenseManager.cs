// Stand-in for DTKBarReader.LicenseManager of the commercial DTK Barcode Reader SDK: it keeps the keys it is
// given and checks none (the reading is done by ZXing.Net, which needs no key).
using System.Collections.Generic;

namespace DTKBarReader
{
    public class LicenseManager
    {
        private readonly List<string> keys = new List<string>();

        public void AddLicenseKey(string key)
        {
            keys.Add(key);
        }
    }
}
