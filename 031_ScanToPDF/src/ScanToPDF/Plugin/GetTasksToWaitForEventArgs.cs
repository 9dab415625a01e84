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
    }
}
