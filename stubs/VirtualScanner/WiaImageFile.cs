// Stand-in for the ImageFile object of the Windows Image Acquisition automation library: a transferred page, its file
// bytes in FileData.BinaryData (a BMP file here).
namespace VirtualScanner
{
    public class WiaImageFile
    {
        public WiaImageFile(byte[] data)
        {
            FileData = new WiaVector(new object[0], data);
        }

        public WiaVector FileData { get; private set; }
    }
}
