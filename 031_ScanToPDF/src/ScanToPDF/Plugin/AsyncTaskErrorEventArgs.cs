using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A plug-in's task that the core waited for ended with an exception; Handled keeps the core from reporting it.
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
