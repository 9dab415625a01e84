using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Base of the arguments of every plug-in event: the core that raised it and why.
    /// </summary>
    public class ScanToPDFBaseEventArgs : EventArgs
    {
        public ScanToPDFBaseEventArgs(IScanToPDF scanToPDFInstance)
        {
            ScanToPDFInstance = scanToPDFInstance;
        }

        public IScanToPDF ScanToPDFInstance { get; private set; }

        public EventTriggerId EventTriggerId { get; set; }

        public bool Cancel { get; set; }

        /// <summary>
        /// Set by a plug-in that has done the job itself, so that the core doesn't.
        /// </summary>
        public bool JobDoneByPlugIn { get; set; }
    }
}
