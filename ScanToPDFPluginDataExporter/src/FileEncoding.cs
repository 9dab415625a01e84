namespace ScanToPDF.Plugin.DataExporter
{
    public enum FileEncoding
    {
        /// <summary>
        /// ascii code。efalut
        /// </summary>
        ASCII,
        /// <summary>
        /// Unicode
        /// </summary>
        Unicode,
        /// <summary>
        /// BigEndianUnicode
        /// </summary>
        BigEndianUnicode,
        /// <summary>
        /// UTF7
        /// </summary>
        UTF7,
        /// <summary>
        /// UTF8
        /// </summary>
        UTF8,
        /// <summary>
        /// UTF32
        /// </summary>
        UTF32
    }
}
