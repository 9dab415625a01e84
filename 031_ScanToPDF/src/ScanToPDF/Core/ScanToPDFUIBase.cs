using System;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Base of the user interfaces that have no main window (licence prompts, the service).
    /// </summary>
    public abstract class ScanToPDFUIBase
    {
        protected ScanToPDFCore scanToPDFCore;

        protected ScanToPDFUIBase(ScanToPDFCore scanToPDFCore)
        {
            this.scanToPDFCore = scanToPDFCore;
        }

        public virtual string Name { get { return GetType().Name; } }

        public virtual bool UseRefreshEcoMode { get; set; }

        public virtual bool ExecuteCommand(UICommand uiCommand) { return false; }

        public virtual void MessageBox(MessageBoxType messageBoxType, string message, string caption)
        {
            WriteLogMessage(message);
        }

        public virtual bool MessageBoxQuestion(MessageBoxType messageBoxType, string question, string caption, bool useYesNo, bool defaultToYes)
        {
            return defaultToYes;
        }

        public virtual void ExecuteUIAction(Action action) { action(); }

        public bool InvokeRequired { get { return false; } }

        public object Invoke(Delegate method, params object[] args)
        {
            return method.DynamicInvoke(args);
        }

        public virtual void WriteLogMessage(string msg)
        {
            scanToPDFCore.WriteLine(msg);
        }
    }
}
