namespace ScanToPDF.Plugin.DataExporter
{
    public enum FileType
    { 
        /// <summary>
        /// Text 文件
        /// </summary>
        Text,
        /// <summary>
        /// CSV 檔案
        /// </summary>
        Csv,
        /// <summary>
        /// XML 檔案
        /// </summary>
        Xml
    }
}
