using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A task a plug-in handed to the core failed; the plug-in's handler sets Handled when the failure may pass.
    /// </summary>
    public class AsyncTaskErrorEventArgs : ScanToPDFBaseEventArgs
    {
        public AsyncTaskErrorEventArgs(IScanToPDF scanToPDFInstance, Exception exception)
            : base(scanToPDFInstance)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }
}
