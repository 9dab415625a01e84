namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A click on a toolbar button; a plug-in may cancel it or run another command instead.
    /// </summary>
    public class ButtonClickEventArgs : ScanToPDFBaseEventArgs
    {
        public ButtonClickEventArgs(IScanToPDF scanToPDFInstance, string buttonName)
            : base(scanToPDFInstance)
        {
            ButtonName = buttonName;
            CommandOverride = ScanToPDFCommand.None;
        }

        public string ButtonName { get; private set; }

        public ScanToPDFCommand CommandOverride { get; set; }
    }
}
