using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The plug-ins' tasks the core waits for before it goes on.
    /// </summary>
    public class GetTasksToWaitForEventArgs : ScanToPDFBaseEventArgs
    {
        public GetTasksToWaitForEventArgs(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
            Tasks = new List<Task>();
        }

        public List<Task> Tasks { get; private set; }

        /// <summary>Whether the plug-in's own list of tasks is emptied once they are handed over.</summary>
        public bool AutoClear { get; set; }

        /// <summary>Told of each handed task that fails; a failure it leaves unhandled stops the work waiting.</summary>
        public EventHandler<AsyncTaskErrorEventArgs> AsyncTaskErrorEventHandler { get; set; }
    }
}
