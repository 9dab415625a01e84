// Stand-in for DTKBarReader.BarcodeReaderException of the commercial DTK Barcode Reader SDK: a read that failed
// or ran out of time.
using System;

namespace DTKBarReader
{
    public class BarcodeReaderException : Exception
    {
        public BarcodeReaderException(string message)
            : base(message)
        {
        }
    }
}
