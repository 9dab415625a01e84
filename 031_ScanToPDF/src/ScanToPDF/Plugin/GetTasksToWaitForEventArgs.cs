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

        /// <summary>Whether the core may drop the tasks once waited for (the plug-in keeps no list of them).</summary>
        public bool AutoClear { get; set; }

        /// <summary>Told of each task that ends with an exception.</summary>
        public EventHandler<AsyncTaskErrorEventArgs> AsyncTaskErrorEventHandler { get; set; }
    }
}
