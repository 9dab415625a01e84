namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A named message sent to the plug-ins.
    /// </summary>
    public class PlugInMessageEventArgs : ScanToPDFBaseEventArgs
    {
        public PlugInMessageEventArgs(IScanToPDF scanToPDFInstance, string message, object data)
            : base(scanToPDFInstance)
        {
            Message = message;
            Data = data;
        }

        public string Message { get; private set; }

        public object Data { get; private set; }
    }
}
