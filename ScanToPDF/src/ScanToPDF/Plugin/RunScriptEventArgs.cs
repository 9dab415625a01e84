namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A request to run a method of the dynamic code (plugInRunDynamicCode).
    /// </summary>
    public class RunScriptEventArgs : ScanToPDFBaseEventArgs
    {
        public RunScriptEventArgs(IScanToPDF scanToPDFInstance, string methodName)
            : base(scanToPDFInstance)
        {
            MethodName = methodName;
        }

        /// <summary>The name of the script method to run.</summary>
        public string MethodName { get; private set; }
    }
}
