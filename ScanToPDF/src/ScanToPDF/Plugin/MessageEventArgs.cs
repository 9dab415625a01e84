namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A named message sent to the plug-ins.
    /// </summary>
    public class MessageEventArgs : ScanToPDFBaseEventArgs
    {
        public MessageEventArgs(IScanToPDF scanToPDFInstance, string messageName, object data)
            : base(scanToPDFInstance)
        {
            MessageName = messageName;
            Data = data;
        }

        public string MessageName { get; private set; }

        public object Data { get; private set; }
    }
}
