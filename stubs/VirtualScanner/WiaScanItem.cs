// Stand-in for the scanning Item of a WIA scanner (Windows Image Acquisition automation library): its data type,
// resolution, brightness and contrast, and Transfer, which gives the next page of the virtual scanner's pages
// (VirtualScanner Pages) as a BMP file at the item's resolution and data type, A4 in size. From the feeder each
// transfer takes the next page and, when the feeder is empty, fails with WIA_ERROR_PAPER_EMPTY; the flatbed gives the
// first page each time.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

namespace VirtualScanner
{
    public class WiaScanItem
    {
        public const string FormatBmp = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
        private const int PaperEmpty = unchecked((int)0x80210003);
        private static readonly SizeF A4 = new SizeF(8.27F, 11.69F);
        private static readonly int[] Resolutions = { 75, 100, 150, 200, 240, 300, 400, 600 };

        private readonly WiaScanner device;
        private List<VirtualScannerPages.Page> feed;
        private int nextPage;

        internal WiaScanItem(WiaScanner device)
        {
            this.device = device;
            Properties = new WiaVector(new object[]
            {
                // WIA_IPA_DATATYPE: WIA_DATA_THRESHOLD (0), WIA_DATA_GRAYSCALE (2), WIA_DATA_COLOR (3).
                new WiaProperty(4103, "Data Type", 3, 2, new[] { 0, 2, 3 }),
                new WiaProperty(6147, "Horizontal Resolution", 200, 2, Resolutions),
                new WiaProperty(6148, "Vertical Resolution", 200, 2, Resolutions),
                new WiaProperty(6154, "Brightness", 0, 1) { SubTypeMin = -1000, SubTypeMax = 1000, SubTypeStep = 1 },
                new WiaProperty(6155, "Contrast", 0, 1) { SubTypeMin = -1000, SubTypeMax = 1000, SubTypeStep = 1 },
            });
        }

        public WiaVector Properties { get; private set; }

        public WiaImageFile Transfer(string formatId)
        {
            if (!string.Equals(formatId, FormatBmp, StringComparison.OrdinalIgnoreCase))
                throw new COMException("Format not supported", unchecked((int)0x80004001));
            bool fromFeeder = (device.Value(3088) & WiaScanner.Feeder) != 0;
            if (feed == null || !fromFeeder)
            {
                feed = VirtualScannerPages.Load();
                nextPage = 0;
            }
            if (nextPage >= feed.Count)
            {
                feed = null;
                throw new COMException("There are no documents in the document feeder.", PaperEmpty);
            }
            int dataType = Value(4103);
            int pixelType = dataType == 0 ? Tw.TWPT_BW : dataType == 2 ? Tw.TWPT_GRAY : Tw.TWPT_RGB;
            float xResolution = Value(6147), yResolution = Value(6148);
            IntPtr dib;
            using (Bitmap page = VirtualScannerPages.Render(feed[nextPage], nextPage + 1, feed.Count, A4, xResolution, yResolution, pixelType))
                dib = VirtualScannerPages.ToDib(page, pixelType, xResolution, yResolution, Value(6154), Value(6155), 128F);
            if (fromFeeder)
                nextPage++;
            try
            {
                return new WiaImageFile(ToBmpFile(dib));
            }
            finally
            {
                Marshal.FreeHGlobal(dib);
            }
        }

        // A BMP file: the file header, then the packed DIB (header, colour table, rows).
        private static byte[] ToBmpFile(IntPtr dib)
        {
            int colours = Marshal.ReadInt32(dib, 32);
            int size = 40 + colours * 4 + Marshal.ReadInt32(dib, 20);
            byte[] file = new byte[14 + size];
            file[0] = (byte)'B';
            file[1] = (byte)'M';
            BitConverter.GetBytes(file.Length).CopyTo(file, 2);
            BitConverter.GetBytes(14 + 40 + colours * 4).CopyTo(file, 10);
            Marshal.Copy(dib, file, 14, size);
            return file;
        }

        private int Value(int id)
        {
            return (int)((WiaProperty)Properties[id.ToString(CultureInfo.InvariantCulture)]).Value;
        }
    }
}
